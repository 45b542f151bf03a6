/*
 * Lazily creates one MsdkAndriodInterface component on the scene object named Root, calls its
 * Init, and hands the same instance to every later GetMsdk call.
 */
using UnityEngine;

public class CommunicationFactory
{

	/// 
	/// Android api
	/// 
	private static AMsdkInterface msdkAndriod;


	public static AMsdkInterface GetMsdk()
	{
		if (null != msdkAndriod)
		{
			return msdkAndriod;
		}
		msdkAndriod = CreateMSDKInterface();
		 
		return msdkAndriod;
	}

	private static AMsdkInterface CreateMSDKInterface()
	{
		if (msdkAndriod == null)
		{
			GameObject logicRoot = GameObject.Find("Root");
			// Without Root nothing is cached, so the next GetMsdk call searches again and may
			// still return null.
			if (null == logicRoot)
			{
                TLogHelper.Log(TLogCategories.NET,"Instance:(null == logicRoot)");
				return null;
			}

			msdkAndriod = AddToGameObject<MsdkAndriodInterface>(logicRoot);

            if (null != msdkAndriod)
			{
				msdkAndriod.Init();
			}
		}
		

		return msdkAndriod;
	}

	/// <summary>
	/// 获取物体上的组件，没有则添加
	/// </summary>
	private static T AddToGameObject<T>(GameObject go) where T : Component
	{
		if (null == go)
		{
			return null;
		}

		// An existing component is reused rather than duplicated.
		T component = go.GetComponent<T>();
		if (null == component)
		{
			component = go.AddComponent<T>();
		}
		return component;
	}


}
