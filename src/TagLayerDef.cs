/*
 * Holds tag strings and layer indices. The static LayerMask fields are resolved by name through
 * LayerMask.NameToLayer when the class first initializes, and each is -1 if the project defines no
 * layer with that name.
 */
using UnityEngine;

public class TagLayerDef  {
	public const string route = "routeDoor";//D door
	public const string editor = "editorActorRoot";//编辑器状态下用到的父节点
	public const string editorhook = "buildingHook";//编辑器状态房子被选中状态的地面
	public const string uicamera = "uiCamera";//选中场景物品模型
	public const string zimbies = "zimbies";
	//角色所处图层
	public static LayerMask hero=LayerMask.NameToLayer(actor);//角色图层索引值
	public static LayerMask groundLayer = LayerMask. NameToLayer("ground");//普通地面索引值
	public static LayerMask baconyGroundLayer = LayerMask. NameToLayer("baconyGround");//阳台地面索引值
    public static LayerMask actorGroundLayer = LayerMask.NameToLayer("actorGround");//围墙地面索引值
	public static LayerMask flyGroundLayer = LayerMask. NameToLayer("flyGround");//空中平台地面索引值
    public static LayerMask zombiesLayer = LayerMask.NameToLayer("zombies");//僵尸层索引值
    //僵尸检测接触角色所用层索引
	public const string zombies = "zombies";
	public const string coin = "coin";
	//相机检测接触角色所用层索引
	public const string actor = "actor";
	//角色检测角色所处平台所用层索引
	public const string ground = "ground";
	public const string baconyGround = "baconyGround";
    public const string actorGround="actorGround";
	public const string flyGround = "flyGround";		
}
