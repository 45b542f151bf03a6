/*
 * A camera actor that holds a tuning preset for each hero situation, plus the live nowParam that
 * the follow state blends toward them. Awake registers the follow state. GameReset and GameRelive
 * place the camera next to the hero, reload nowParam from normalParam and re-enter that state.
 */
using UnityEngine;

public class NormalCamera : JRActor, IEventListener
{
    public Hero hero;


    public NormalParam highGroundParam;
    public NormalParam normalParam;
    public NormalParam slideParam;
    public NormalParam flyParam;
    public NormalParam highFlyParam;
    public NormalParam shieldParam;
    public NormalParam mainRunParam;

    /// <summary>
    /// The live values, changed every step by LerpTo. CopyFrom copies values into it, so the
    /// presets themselves are never altered.
    /// </summary>
    public NormalParam nowParam;



    private Vector3 dir = MathUtilLite.Forward;




    public override EActorType GetActorType()
    {
        return EActorType.normalCamera;
    }

    public override void OnTrigger(ActorTrigger at)
    {

    }

    public int GetListenerPriority(uint nID)
    {
        return 0;
    }


    public void Awake()
    {
        RegistState(new NorCameraOrdFollow(this));

    }

    public void Start()
    {
       
    }

    public void OnDestroy()
    {

    }

    /// <summary>
    /// Handles no event and always returns false.
    /// </summary>
    public bool HandleEvent(uint ID, object oParam, object iParam)
    {
        switch (ID)
        {

            default:
                return false;
        }
    }


    public void GameReset()
    {
        getHero();
        nowParam.CopyFrom(normalParam);
        SwitchState((int)StateId.NorCameraOrdFollow, null, null);
    }

    /// <summary>
    /// Re-reads the hero from GameCtrl and places the camera at the highGroundParam offset, added
    /// without rotation, with identity rotation. GameCtrl calls this after each hero swap.
    /// </summary>
    public void getHero()
    {
        hero = GameCtrl.Instance.hero;
        CachedTransform.position = hero.CachedTransform.position+highGroundParam.norStdPosFromHeroOffset;
        CachedTransform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Unlike getHero, this uses the normalParam offset and keeps the current hero reference.
    /// </summary>
    public void GameRelive()
    {
        CachedTransform.position = hero.CachedTransform.position + normalParam.norStdPosFromHeroOffset;
        CachedTransform.rotation = Quaternion.identity;
        nowParam.CopyFrom(normalParam);
        SwitchState((int)StateId.NorCameraOrdFollow, null, null);
    }




    public Vector3 Dir
    {
        get { return dir; }
        set
        {
            // The stored direction is always normalized; a zero vector stays zero.
            dir = value;
            dir.Normalize();
        }
    }

    /// <summary>
    /// Flattens the camera position onto the plane of the hero's approximate heading. If that
    /// heading has x equal to 0 (moving along z), x is zeroed; otherwise z is zeroed. Example:
    /// camera (3, 5, 20) heading along z gives (0, 5, 20).
    /// </summary>
    public Vector3 AxisAlignedPos
    {
        get
        {
            var heroSideDir = MathUtilLite.ApproximateDir(hero.MoveCurDir);
            var camPos = CachedTransform.position;

            if (heroSideDir.x == 0)
            {
                return new Vector3(0, camPos.y, camPos.z);
            }
            else
            {
                return new Vector3(camPos.x, camPos.y, 0);
            }
        }
    }
}
