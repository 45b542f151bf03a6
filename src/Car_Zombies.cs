/*
 * Shakes the camera for every collider that enters this trigger, and calls Die on those tagged
 * zombies.
 */
using UnityEngine;
using ThinksquirrelSoftware.Utilities;


public class Car_Zombies : MonoBehaviour
{
    public Car_Zombies()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        CameraShake.instance.DoShake(); //调用相机抖动脚本中的震动函数。
        if (other.tag == "zombies")
            other.GetComponent<Zombie>().Die();
    }


}
