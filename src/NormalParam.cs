/*
 * A serializable set of camera tuning values, one set for each preset on NormalCamera. LerpTo
 * moves each value a fraction of the way toward another set each step. CopyFrom overwrites every
 * value at once, and SnapShot writes the values to the log.
 */
using UnityEngine;

[System.Serializable]
public class NormalParam
{
    /// <summary>
    /// Largest sideways distance of the camera position from the road centre, applied on either
    /// side.
    /// </summary>
    public float posLOffLimitRoadCenter;
    /// <summary>
    /// Largest height of the camera target above the road centre (or above the hero when flying).
    /// </summary>
    public float posUOffLimitRoad;

    /// <summary>
    /// Each of these three rates is multiplied by delta to give the fraction of the forward, side
    /// or up gap closed per step.
    /// </summary>
    public float posFAdjRatio;
    public float posLAdjRatio;
    public float posUAdjSpeedRatio;

    /// <summary>
    /// Largest sideways shift of the look point from the road centre.
    /// </summary>
    public float lookLOffLimitRoadCenter;
    public float rotAdjSpeedRatio;

    public Vector3 norStdLookAtHeroOffset = new Vector3(0, 2.5f, 0);
    public Vector3 norStdPosFromHeroOffset = new Vector3(0, 5f, -6.5f);

    public float lerpSpeed = 1.0f;
    public float fov = 60;
    
    /// <summary>
    /// fov blends at this object's own lerpSpeed, while every other value uses the target's
    /// lerpSpeed. Example: a target lerpSpeed of 2 and delta 0.02 move each value 4% of the
    /// remaining way per call. lerpSpeed itself is not blended.
    /// </summary>
    public void LerpTo(NormalParam toParam,float delta)
    {
        fov = Mathf.Lerp(fov,toParam.fov,lerpSpeed * delta);
        posLOffLimitRoadCenter = Mathf.Lerp(posLOffLimitRoadCenter, toParam.posLOffLimitRoadCenter, toParam.lerpSpeed * delta) ;
        posUOffLimitRoad = Mathf.Lerp(posUOffLimitRoad, toParam.posUOffLimitRoad, toParam.lerpSpeed * delta) ;
        posFAdjRatio = Mathf.Lerp(posFAdjRatio, toParam.posFAdjRatio, toParam.lerpSpeed * delta) ;
        posLAdjRatio = Mathf.Lerp(posLAdjRatio, toParam.posLAdjRatio, toParam.lerpSpeed * delta) ;
        posUAdjSpeedRatio = Mathf.Lerp(posUAdjSpeedRatio, toParam.posUAdjSpeedRatio, toParam.lerpSpeed * delta) ;

        lookLOffLimitRoadCenter = Mathf.Lerp(lookLOffLimitRoadCenter, toParam.lookLOffLimitRoadCenter, toParam.lerpSpeed * delta) ;
        rotAdjSpeedRatio = Mathf.Lerp(rotAdjSpeedRatio, toParam.rotAdjSpeedRatio, toParam.lerpSpeed * delta) ;

        norStdLookAtHeroOffset = Vector3.Lerp(norStdLookAtHeroOffset, toParam.norStdLookAtHeroOffset, toParam.lerpSpeed * delta); 
        norStdPosFromHeroOffset = Vector3.Lerp(norStdPosFromHeroOffset, toParam.norStdPosFromHeroOffset, toParam.lerpSpeed * delta); 
    }


    /// <summary>
    /// Also copies lerpSpeed, which LerpTo leaves alone. The Vector3 fields are value types, so
    /// later changes here do not reach frParam.
    /// </summary>
    public void  CopyFrom(NormalParam frParam)
    {
        lerpSpeed = frParam.lerpSpeed;
        fov = frParam.fov;
        posLOffLimitRoadCenter = frParam.posLOffLimitRoadCenter;
        posUOffLimitRoad = frParam.posUOffLimitRoad;
        posFAdjRatio = frParam.posFAdjRatio;
        posLAdjRatio = frParam.posLAdjRatio;
        posUAdjSpeedRatio = frParam.posUAdjSpeedRatio;

        lookLOffLimitRoadCenter = frParam.lookLOffLimitRoadCenter;
        rotAdjSpeedRatio = frParam.rotAdjSpeedRatio;

        norStdLookAtHeroOffset = frParam.norStdLookAtHeroOffset;
        norStdPosFromHeroOffset = frParam.norStdPosFromHeroOffset;
    }


    /// <summary>
    /// Logs every tuning value except lerpSpeed.
    /// </summary>
    public void SnapShot()
    {
        var LogBuffer = Log.LogPrint;
        LogBuffer("NormalParam.SnapShot: ");

        LogBuffer("fov: " + fov);
        LogBuffer("posLOffLimitRoadCenter: " + posLOffLimitRoadCenter);
        LogBuffer("posUOffLimitRoad: " + posUOffLimitRoad);
        LogBuffer("posFAdjRatio: " + posFAdjRatio);
        LogBuffer("posLAdjRatio: " + posLAdjRatio);
        LogBuffer("posUAdjSpeedRatio: " + posUAdjSpeedRatio);

        LogBuffer("lookLOffLimitRoadCenter: " + lookLOffLimitRoadCenter);
        LogBuffer("rotAdjSpeedRatio: " + rotAdjSpeedRatio);

        LogBuffer("norStdLookAtHeroOffset:  x: "
                    + norStdLookAtHeroOffset.x
                    + " y: " + norStdLookAtHeroOffset.y
                    + " z: " + norStdLookAtHeroOffset.z);
        LogBuffer("norStdPosFromHeroOffset:  x: "
                    + norStdPosFromHeroOffset.x
                    + " y: " + norStdPosFromHeroOffset.y
                    + " z: " + norStdPosFromHeroOffset.z);
    }
}
