using System;
using ThinksquirrelSoftware.Utilities;
using UnityEngine;

/// <summary>
/// The main scene, as the player would load it: the objects the game's code finds by name, tag or
/// singleton, with the references it reads from inspector fields. Each object is built inactive,
/// its fields set, its other null fields filled with named children (as a prefab's are), and then
/// activated, so Awake sees a wired object. Tests boot through Build as the start does.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // The phone SDK's Java side, which answers the game's AndroidJavaObject calls.
        AndroidSdk.Install();

        // The managers: LogicCore wakes first; the others attach to it in Start. The phone SDK's
        // messages and CommunicationFactory look for this object by name.
        Activate(Make("Root", null, typeof(LogicCore), typeof(AppMgr), typeof(GameLogic), typeof(TimeMgr),
            typeof(TableData), typeof(OptionSetting), typeof(GameProfiller), typeof(PlayerData), typeof(PlatformMgr),
            typeof(NetMgr), typeof(NetEventMgr), typeof(HttpMgr), typeof(ResMgr), typeof(BgmManager), typeof(LodCtrl)));
        // No script sends the game-init event; the start does, once the scene is up (LodCtrl then
        // steps the shader LOD by the frame time).
        GameLogic.Instance.QueueEvent((uint)LOGIC_EVENT.LOGIC_EVENT_GAME_INIT);

        // One save for the game, the shop and the missions panel; GameInfoData finds it by name.
        GameObject data = Activate(Make("GameDataManager", null, typeof(GameDataManager)));
        GameDataManager gdm = data.GetComponent<GameDataManager>();
        GameObject info = Make("GameInfoData", null, typeof(GameInfoData));
        info.GetComponent<GameInfoData>().gameDataManager = gdm;
        Activate(info);

        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(NormalCamera), typeof(CameraShake));
        cam.tag = "MainCamera";
        // The hero is the load's (GameCtrl.hero, NormalCamera.getHero): an inactive child of that
        // name keeps the field filling from making a live one.
        Make("hero", cam.transform);
        NormalCamera normalCamera = cam.GetComponent<NormalCamera>();
        EngineLoop.FillFields(cam);
        foreach (NormalParam p in new NormalParam[] { normalCamera.highGroundParam, normalCamera.normalParam,
            normalCamera.slideParam, normalCamera.flyParam, normalCamera.highFlyParam, normalCamera.shieldParam,
            normalCamera.mainRunParam, normalCamera.nowParam })
        {
            p.posLOffLimitRoadCenter = 3; p.posUOffLimitRoad = 3; p.lookLOffLimitRoadCenter = 3;
            p.posFAdjRatio = 10; p.posLAdjRatio = 10; p.posUAdjSpeedRatio = 10; p.rotAdjSpeedRatio = 10;
        }
        Activate(cam);

        GameObject game = Make("GameCtrl", null, typeof(GameCtrl), typeof(BlockCtrl), typeof(InputCtrl));
        Make("hero", game.transform);
        // Pooled actors wait under an inactive object.
        Make("m_inactiveActorRoot", game.transform);
        game.GetComponent<GameCtrl>().mainCamera = normalCamera;
        game.GetComponent<GameCtrl>().curCharacter = 1;
        Activate(game);

        GameObject ui = Make("UI Root", null, typeof(UIRoot), typeof(WindowMgr));
        GameObject uiCamera = Make("UICamera", ui.transform, typeof(Camera));
        uiCamera.tag = "uiCamera";
        WindowMgr windows = ui.GetComponent<WindowMgr>();
        windows.pgm = (PanelGameMenuCtrl)Make("PanelGameMenu", ui.transform, typeof(PanelGameMenuCtrl)).GetComponent<BaseUI>();
        windows.psd = (PanelShangDianMenuCtrl)Make("PanelshangdianMenu", ui.transform, typeof(PanelShangDianMenuCtrl)).GetComponent<BaseUI>();
        windows.psd.gdm = gdm;
        PanelRenWuCtrl missions = Make("PanelRenWu", ui.transform, typeof(PanelRenWuCtrl)).GetComponent<PanelRenWuCtrl>();
        missions.gdm = gdm;
        EngineLoop.FillFields(ui);
        missions.ui.SetActive(false);
        // The hero's HP bar: ObjPosToUIPos places its target's position on the UI through the main
        // camera. The hero is made at run time (the load, a hero switch), so each frame the target
        // is the current one.
        GameObject hp = Make("HeroHP", ui.transform, typeof(ObjPosToUIPos));
        ObjPosToUIPos bar = hp.GetComponent<ObjPosToUIPos>();
        bar.sceneCamera = cam.GetComponent<Camera>();
        EngineLoop.BeforeFrame += () => bar.target = GameCtrl.Instance.hero == null ? null : GameCtrl.Instance.hero.transform;
        hp.SetActive(true);
        // The menus wait hidden until the game shows them; the missions panel and the UI camera run.
        uiCamera.SetActive(true);
        missions.gameObject.SetActive(true);
        ui.SetActive(true);

        // NGUI's inventory example: a database of two items, and EquipItems equipping them once.
        GameObject inventory = Make("Inventory", null, typeof(InvDatabase), typeof(EquipItems));
        inventory.GetComponent<InvDatabase>().items.AddRange(new InvBaseItem[] { new InvBaseItem { id16 = 1,
            slot = InvBaseItem.Slot.Weapon }, new InvBaseItem { id16 = 2, slot = InvBaseItem.Slot.Shield } });
        inventory.GetComponent<EquipItems>().itemIDs = new int[] { 1, 2 };
        Activate(inventory);
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Activate(GameObject go)
    {
        EngineLoop.FillFields(go);
        go.SetActive(true);
        return go;
    }
}
