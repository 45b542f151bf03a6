/*
 * Resource folder prefixes, each ending in a slash so that appending a file name gives a path such
 * as "Hero/" followed by that name.
 */
using UnityEngine;


public class PathDef
{
    public const string GOODS_PATH = "Goods/";     //道具
    public const string OBSTACLES_PATH = "Obstacles/";
	public const string HERO_PATH = "Hero/";     //角色
    public const string EFFECTS_PATH = "Effects/";
    public const string BOSS_PATH = "Boss/";
    public const string UI_PATH = "UI/";     //界面
	public const string BLOCK_PATH = "Block/";     //地形
}
