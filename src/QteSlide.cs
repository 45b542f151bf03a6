using UnityEngine;

class QteSlide : BaseUI
{
	public Transform	objDirLine;				//代表方向的线条（指示线）
	public GameObject	objStartPos;			//滑动开始点
	public Camera		mUICamera;

	InputCtrl.InputType mCurInputDir;			//当前qte输入的方向
	bool				mbQteIsStart = false;   //qte是否开始执行
	float				mNeedResTime;			//剩下可操作时间
	SuitGameQteFunction mQteCfg;				//ｑｔｅ配置
	DAction<SuitGameQteFunction, EQTEResultType>	mResultHandle;	//滑动的结果

	void Awake()
	{
		if(null == objDirLine)
		{
			Log.LogError("QteSlide::Awake->objDirLine is null");
		}
	}

	void Start()
	{
		mUICamera = GameObject.FindGameObjectWithTag("uiCamera").GetComponent<Camera>();
	}
	//开始接收qte滑动输入
	public void StartQte(SuitGameQteFunction cfg, DAction<SuitGameQteFunction, EQTEResultType> handle)
	{
		mQteCfg			  = cfg;
		mResultHandle     = handle;

		// Reset clears mCurInputDir to none, so it must run before the configured direction is
		// assigned below.
		Reset();

		// responseTime is in milliseconds and the countdown runs in seconds against Time.deltaTime.
		// For example, 1500 becomes 1.5.
		mNeedResTime 	= cfg.responseTime / 1000.0f;
		mCurInputDir	= (InputCtrl.InputType)cfg.slideDirection;				//刚开始点击的方向

		int angle = 0;

		// Turns the expected direction into a Z rotation for the indicator line. A value not
		// listed keeps angle 0.
		switch (mCurInputDir)
		{
			case InputCtrl.InputType.swipeLeft: angle = 270; break;
			case InputCtrl.InputType.swipeRight: angle = 90; break;
			case InputCtrl.InputType.swipeUp: angle = 180; break;
			case InputCtrl.InputType.swipeDown: angle = 0; break;
			case InputCtrl.InputType.tapLeft: angle = 225; break;
			case InputCtrl.InputType.tapRight: angle = 135; break;
			case InputCtrl.InputType.butomLeft: angle = 315; break;
			case InputCtrl.InputType.butomRight: angle = 45; break;
		}

		objDirLine.eulerAngles = new Vector3(0, 0, angle);

		mbQteIsStart = true;
	}

	public void EndQte()
	{
		mbQteIsStart = false;	//qte结束
		
		WindowMgr.instance.Hide(this);
	}

	//发送qte的合法执行方向
	void SendreEvent(InputCtrl.InputType inputType)
	{
		// An expired countdown fails even when the direction matches.
		if (mNeedResTime <= 0.0f)
		{
			QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.FAIL);
		}
		else if (inputType == mCurInputDir)
		{
			// Milliseconds since the prompt started. With responseTime 1500 and 0.9 s left, this
			// gives 600.
			float actionTime = mQteCfg.responseTime - mNeedResTime * 1000.0f;		//实际输入时间

			// Bands are tested in ascending order and the first bound not exceeded wins. Each band
			// is reachable only if slideCoolTime <= slideFireTime <= slideSafeTime.
			if (actionTime <= mQteCfg.slideCoolTime)	//normal
			{
				QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.COOL);
			}
			else if (actionTime <= mQteCfg.slideFireTime)										//good
			{
				QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.FIRE);
			}
			else if (actionTime <= mQteCfg.slideSafeTime)								//perfect
			{
				QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.SAFE);
			}
			else																		//	超时
			{
				QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.FAIL);
			}
		}
		else
		{
			QteMgr.SendResult(mResultHandle, mQteCfg, EQTEResultType.FAIL);
		}


		// Every call ends the prompt, so each StartQte yields exactly one result.
		EndQte();    //QTE结束
	}

	//准备下一次qte
	void Reset()
	{
		objDirLine.eulerAngles = new Vector3(0, 0, 90);  //方向线角度复位
		mCurInputDir = InputCtrl.InputType.none;
	}


	void Update()
	{
		if (mbQteIsStart)		//开始qte
		{
			InputCtrl.InputType inputDir = InputCtrl.GetCurrentDir();

			// A wrong direction is judged at once rather than waited out.
			if (InputCtrl.InputType.none != inputDir || mNeedResTime <= 0.0f)
			{
				SendreEvent(inputDir);
			}

			// The countdown drops after the check, so expiry is seen on the next frame.
			mNeedResTime -= Time.deltaTime;


			if (Input.GetMouseButton(0))
			{
                Vector3 vec = Input.mousePosition;
                vec = mUICamera.ScreenToWorldPoint(vec);

				vec.z = 10.0f;

				objStartPos.transform.position = vec;
				
			}
		}
	}

	public override string GetName()
	{
		return "PanelQteSlide";
	}
}
