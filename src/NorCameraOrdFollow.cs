/*
 * A camera follow state, registered by NormalCamera and run every fixed step. While the hero is on
 * one of the three main lanes, it picks a parameter preset from the hero's state, blends the
 * camera's live parameters toward that preset, and moves and turns the camera. Each handler builds
 * a target position from the hero's road-centre point plus offsets. It then splits the camera's
 * gap to that target along the forward, side and up axes and closes a fraction of each per step.
 * Finally it turns the camera toward a look point near the hero. The handlers differ in how they
 * limit sideways and vertical offset.
 */
using UnityEngine;

public class NorCameraOrdFollow : IState
{
    private NormalCamera cam;


    public NorCameraOrdFollow( NormalCamera nCamera )
    {
        cam = nCamera;

    }

    public int GetStateID()
    {
        return (int)StateId.NorCameraOrdFollow;
    }

    public void OnEnter(StateMachine fsm, IState prev
        , object oParam, object iParam_)
    {
        
    }

    public void OnLeave(IState next, object oParam, object iParam_)
    {
         
    }

    public void OnUpdate()
    {
    }

    public void OnFixedUpdate()
    {

        // The delta is scaled by GameCtrl, so it is 0 while paused and the camera freezes. On any
        // lane other than the three main lanes, the camera is not moved this step.
        float delta = GameCtrl.Instance.FixByTimeScale(Time.fixedDeltaTime);

        switch (cam.hero.curLane)
        {   
            case Hero.Lane.leftMain:
            case Hero.Lane.middleMain:
            case Hero.Lane.rightMain:
                HandleMainRoad(delta);
                break;
        }
    }

    private void DebugFollow(float delta)
    {
        var deltaTime = GameCtrl.Instance.FixByTimeScale(Time.deltaTime);
        var heroPos = cam.hero.CachedTransform.position;
        var heroRot = cam.hero.CachedTransform.rotation;

        var camPos = cam.CachedTransform.position;

        cam.CachedTransform.position = heroPos + heroRot * new Vector3(0, 2.0f, -5f);
        cam.CachedTransform.localRotation = heroRot;
    }

    public void OnLateUpdate()
    {
    }

    /// <summary>
    /// Used for the LeftMainRun state. Unlike HandleGround, the target position ignores the hero's
    /// sideways offset and has no height cap, and the x component of the position offset is applied
    /// along world up rather than sideways.
    /// </summary>
    private void HandleLeftRunMode(float delta, NormalParam nParam)
    {
        var heroPos = cam.hero.CachedTransform.position;
        var heroRot = cam.hero.CachedTransform.rotation;

        var heroRotLook = cam.hero.MoveCurDir;
        // Drops the vertical part of the hero's heading, so the camera's forward axis stays
        // horizontal while the hero climbs or falls.
        heroRotLook.y = 0;
        heroRotLook.Normalize();
        var norHeroRotLook = Quaternion.LookRotation(heroRotLook, MathUtilLite.Up);



        var heroPos2road = cam.hero.MoveCurRight;
        var heroUpDir = MathUtilLite.Up;
        // The road-centre point that the offsets are measured from is PickUpPos plus
        // CenterMoveCur.
        var heroCenterPos = cam.hero.PickUpPos + cam.hero.CenterMoveCur;

        var camPos = cam.CachedTransform.position;
        var camRot = cam.CachedTransform.rotation;

        var heroPos2RoadCenter = heroPos - heroCenterPos;
        // Signed distance of the hero from the road centre along the hero's right vector; its sign
        // is the side.
        var heroPos2roadDisDot = Vector3.Dot(heroPos2road, heroPos2RoadCenter);
        var heroPos2roadDisDotAbs = Mathf.Abs(heroPos2roadDisDot);

        var heroPos2roadDisDotSign = Mathf.Sign(heroPos2roadDisDot);

        var LookPosOffset = heroRotLook * nParam.norStdPosFromHeroOffset.z;
        var upPosOffset = heroUpDir * nParam.norStdPosFromHeroOffset.y;
        var upPosOffsetFromX = heroUpDir * nParam.norStdPosFromHeroOffset.x;
        var norStdCamPos =
              heroCenterPos
            + LookPosOffset
            + upPosOffset
            + upPosOffsetFromX;

        var C2NPos = norStdCamPos - camPos;
        var forwardGap = Vector3.Dot(C2NPos, heroRotLook);
        var sideGap = Vector3.Dot(C2NPos, heroPos2road);
        var upGap = Vector3.Dot(C2NPos, heroUpDir);

        // Lerp from zero gives the gap times t, with t clamped to 0..1. Example: a forward gap of
        // 4 with posFAdjRatio 5 and delta 0.02 gives t = 0.1, so the camera moves 0.4. If ratio
        // times delta reaches 1, the camera snaps the whole gap.
        camPos +=
            Vector3.Lerp(Vector3.zero, forwardGap * heroRotLook, nParam.posFAdjRatio * delta);


        camPos +=
            Vector3.Lerp(Vector3.zero, sideGap * heroPos2road, nParam.posLAdjRatio * delta);

        camPos +=
            Vector3.Lerp(Vector3.zero, upGap * heroUpDir, nParam.posUAdjSpeedRatio * delta);


        cam.CachedTransform.position = camPos;


        // Clamps the look point's sideways shift while keeping its sign. Example: with a limit of
        // 1.5, a side distance of 3 becomes 1.5 and -3 becomes -1.5. A hero exactly at the centre
        // gives 0.
        var clampedSideDis = heroPos2roadDisDotSign *
                (heroPos2roadDisDotAbs > nParam.lookLOffLimitRoadCenter ? nParam.lookLOffLimitRoadCenter : heroPos2roadDisDotAbs);
        var heroLOff = clampedSideDis * heroPos2road;
        var norStdCamLookAt =
            heroCenterPos
            + heroLOff
            + norHeroRotLook * nParam.norStdLookAtHeroOffset;

        var C2TargetPos = norStdCamLookAt - camPos;
        C2TargetPos.Normalize();

        var lookRot = new Quaternion();
        lookRot.SetLookRotation(C2TargetPos, MathUtilLite.Up);
        // Rotation eases toward the look direction at rotAdjSpeedRatio times delta, clamped to 1,
        // in the same way as the position.
        cam.CachedTransform.rotation = Quaternion.Lerp(camRot, lookRot, nParam.rotAdjSpeedRatio * delta);

    }

    /// <summary>
    /// Used for the ground states. The target position follows the hero sideways up to
    /// posLOffLimitRoadCenter and is capped at posUOffLimitRoad above the road centre.
    /// </summary>
    private void HandleGround(float delta, NormalParam nParam)
    {
        
        var heroPos = cam.hero.CachedTransform.position;
        var heroRot = cam.hero.CachedTransform.rotation;

        var heroRotLook = cam.hero.MoveCurDir;
        heroRotLook.y = 0;
        heroRotLook.Normalize();
        var norHeroRotLook = Quaternion.LookRotation(heroRotLook, MathUtilLite.Up);

        var heroPos2road = cam.hero.MoveCurRight;
        var heroUpDir = MathUtilLite.Up;
        var heroCenterPos = cam.hero.PickUpPos + cam.hero.CenterMoveCur;

        var camPos = cam.CachedTransform.position;
        var camRot = cam.CachedTransform.rotation;

       
        var heroPos2RoadCenter = heroPos - heroCenterPos;
        var heroPos2roadDisDot = Vector3.Dot(heroPos2road, heroPos2RoadCenter);
        var heroPos2roadDisDotAbs = Mathf.Abs(heroPos2roadDisDot);

        var heroPos2roadDisDotSign = Mathf.Sign(heroPos2roadDisDot);

        var LookPosOffset = heroRotLook * nParam.norStdPosFromHeroOffset.z;
        var upPosOffset = heroUpDir * nParam.norStdPosFromHeroOffset.y;

        var clampedSideDis = heroPos2roadDisDotSign *
            (heroPos2roadDisDotAbs > nParam.posLOffLimitRoadCenter ? nParam.posLOffLimitRoadCenter : heroPos2roadDisDotAbs);
        
        var sidePosOffset = clampedSideDis * heroPos2road;

        var norStdCamPos =
              heroCenterPos + LookPosOffset + upPosOffset + sidePosOffset;

        // This only ever lowers the target. Example: road centre y 0, y offset 5 and a limit of 3
        // put the target at y 3.
        if (norStdCamPos.y > heroCenterPos.y + nParam.posUOffLimitRoad)
            norStdCamPos.y = heroCenterPos.y + nParam.posUOffLimitRoad;


        var C2NPos = norStdCamPos - camPos;
        var forwardGap = Vector3.Dot(C2NPos, heroRotLook);
        var sideGap = Vector3.Dot(C2NPos, heroPos2road);
        var upGap = Vector3.Dot(C2NPos, heroUpDir);

        camPos +=
            Vector3.Lerp(Vector3.zero, forwardGap * heroRotLook, nParam.posFAdjRatio * delta);

        camPos +=
            Vector3.Lerp(Vector3.zero, sideGap * heroPos2road, nParam.posLAdjRatio * delta);

        camPos +=
            Vector3.Lerp(Vector3.zero, upGap * heroUpDir, nParam.posUAdjSpeedRatio * delta);

        cam.CachedTransform.position = camPos;

        // The look point uses its own sideways limit, lookLOffLimitRoadCenter, separate from the
        // one used for the position.
        clampedSideDis = heroPos2roadDisDotSign * 
            (heroPos2roadDisDotAbs > nParam.lookLOffLimitRoadCenter? nParam.lookLOffLimitRoadCenter: heroPos2roadDisDotAbs);
        var heroLOff =  clampedSideDis * heroPos2road;
        var norStdCamLookAt =
               heroCenterPos + heroLOff
            + norHeroRotLook * nParam.norStdLookAtHeroOffset;
        
        var C2TargetPos = norStdCamLookAt - camPos;
        C2TargetPos.Normalize();

        var lookRot = new Quaternion();
        lookRot.SetLookRotation(C2TargetPos, MathUtilLite.Up);
        cam.CachedTransform.rotation = Quaternion.Lerp(camRot, lookRot, nParam.rotAdjSpeedRatio * delta);
        
    }

    /// <summary>
    /// Same steps as HandleGround, but the road centre takes the hero's height. The camera
    /// therefore rises with a flying hero, and the height cap is measured from the hero.
    /// </summary>
    private void HandleFly(float delta, NormalParam nParam)
    {
        var heroPos = cam.hero.CachedTransform.position;
        var heroRot = cam.hero.CachedTransform.rotation;

        var heroRotLook = cam.hero.MoveCurDir;
        heroRotLook.y = 0;
        heroRotLook.Normalize();
        var norHeroRotLook = Quaternion.LookRotation(heroRotLook, MathUtilLite.Up);

        var heroPos2road = cam.hero.MoveCurRight;
        var heroUpDir = MathUtilLite.Up;
        var heroCenterPos = cam.hero.PickUpPos + cam.hero.CenterMoveCur;

        // Example: if the road centre is at y 0 and the hero is at y 8, all offsets and the cap of
        // posUOffLimitRoad start from y 8.
        heroCenterPos.y = heroPos.y;

        var camPos = cam.CachedTransform.position;
        var camRot = cam.CachedTransform.rotation;

        var heroPos2RoadCenter = heroPos - heroCenterPos;
        var heroPos2roadDisDot = Vector3.Dot(heroPos2road, heroPos2RoadCenter);
        var heroPos2roadDisDotAbs = Mathf.Abs(heroPos2roadDisDot);

        var heroPos2roadDisDotSign = Mathf.Sign(heroPos2roadDisDot);

        var LookPosOffset = heroRotLook * nParam.norStdPosFromHeroOffset.z;
        var upPosOffset = heroUpDir * nParam.norStdPosFromHeroOffset.y;
        var clampedSideDis = heroPos2roadDisDotSign *
                (heroPos2roadDisDotAbs > nParam.posLOffLimitRoadCenter ? nParam.posLOffLimitRoadCenter : heroPos2roadDisDotAbs);

        var sidePosOffset = clampedSideDis * heroPos2road;
        var norStdCamPos =
              heroCenterPos + LookPosOffset + upPosOffset + sidePosOffset;

        if (norStdCamPos.y > (heroCenterPos.y + nParam.posUOffLimitRoad))
            norStdCamPos.y = heroCenterPos.y + nParam.posUOffLimitRoad;

        var C2NPos = norStdCamPos - camPos;
        var forwardGap = Vector3.Dot(C2NPos, heroRotLook);
        var sideGap = Vector3.Dot(C2NPos, heroPos2road);
        var upGap = Vector3.Dot(C2NPos, heroUpDir);
        
        camPos += Vector3.Lerp(Vector3.zero, forwardGap * heroRotLook, nParam.posFAdjRatio * delta);

        camPos += Vector3.Lerp(Vector3.zero, sideGap * heroPos2road, nParam.posLAdjRatio *  delta);

        camPos += Vector3.Lerp(Vector3.zero, upGap * heroUpDir, nParam.posUAdjSpeedRatio * delta);

        cam.CachedTransform.position = camPos;


        clampedSideDis = heroPos2roadDisDotSign * 
            (heroPos2roadDisDotAbs > nParam.lookLOffLimitRoadCenter? nParam.lookLOffLimitRoadCenter: heroPos2roadDisDotAbs);
        var heroLOff = clampedSideDis * heroPos2road;
        var norStdCamLookAt =
               heroCenterPos + heroLOff
            + norHeroRotLook * nParam.norStdLookAtHeroOffset;

        var C2TargetPos = norStdCamLookAt - camPos;
        C2TargetPos.Normalize();

        var lookRot = new Quaternion();
        lookRot.SetLookRotation(C2TargetPos, MathUtilLite.Up);
        cam.CachedTransform.rotation = Quaternion.Lerp(camRot, lookRot, nParam.rotAdjSpeedRatio * delta);

    }



    /// <summary>
    /// Branches are tested in order. A hero state not listed here leaves the camera unmoved this
    /// step. The HighFly branch runs only while nowParam is a different object from mainRunParam;
    /// this compares references, since NormalParam defines no equality operator.
    /// </summary>
    private void HandleMainRoad(float delta)
    {
        if (cam.hero.GetCurState() != null)
        {
            var curHeroStateID = cam.hero.GetCurState().GetStateID();
            if (curHeroStateID == (int)StateId.Jump ||
                curHeroStateID == (int)StateId.Dizzy ||
                curHeroStateID == (int)StateId.Down)
            {
                // LerpTo changes nowParam in place a little each step, so switching hero state
                // eases between presets instead of jumping.
                cam.nowParam.LerpTo(cam.normalParam, delta);
                HandleGround(delta, cam.nowParam);
            }   
            else if (curHeroStateID == (int)StateId.Slide)
            {
                cam.nowParam.LerpTo(cam.slideParam, delta);
                HandleGround(delta, cam.nowParam);
            }
            else if (curHeroStateID == (int)StateId.Fly ||
                curHeroStateID == (int)StateId.FlyForward)
            {
                cam.nowParam.LerpTo(cam.flyParam, delta);
                HandleFly(delta, cam.nowParam);
            }
            else if (curHeroStateID == (int)StateId.HighFly   
                && cam.nowParam != cam.mainRunParam)
            {
                cam.nowParam.LerpTo(cam.highFlyParam, delta);
                HandleFly(delta, cam.nowParam);
            }
            else if(curHeroStateID == (int)StateId.Shield)
            {
                cam.nowParam.LerpTo(cam.shieldParam, delta);
                HandleGround(delta, cam.nowParam);
            }
            else if(curHeroStateID == (int)StateId.Magnet)
            {
                cam.nowParam.LerpTo(cam.highGroundParam, delta);
                HandleGround(delta, cam.nowParam);
            }
            else if (curHeroStateID == (int)StateId.LeftMainRun)
            {
                cam.nowParam.LerpTo(cam.mainRunParam, delta);
                HandleLeftRunMode(delta, cam.nowParam);
            }
        }
        else
            _HandleMainRoadRouting(delta);
    }

    /// <summary>
    /// Used when the hero has no current state. Both offsets are rotated by the hero's full
    /// rotation, and fixed rates are applied: with delta 0.02, position moves 0.4 and rotation 0.06
    /// of the way per step.
    /// </summary>
    private void _HandleMainRoadRouting(float delta)
    {
        var heroPos = cam.hero.CachedTransform.position;
        var heroRot = cam.hero.CachedTransform.rotation;

        var camLookPoint =
            heroPos
            + heroRot * cam.normalParam.norStdLookAtHeroOffset;

        var camPos =
            heroPos
             + heroRot * cam.normalParam.norStdPosFromHeroOffset;

        cam.CachedTransform.position = Vector3.Lerp(cam.CachedTransform.position, camPos, 20 * delta);

        var c2targetPos = camLookPoint - cam.CachedTransform.position;
        c2targetPos.Normalize();
        var lookRot = new Quaternion();
        lookRot.SetLookRotation(c2targetPos, MathUtilLite.Up);
        cam.CachedTransform.rotation = Quaternion.Lerp(cam.CachedTransform.rotation, lookRot, 3 * delta);
    }
}
