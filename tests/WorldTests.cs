/*
 * These xUnit tests check menu, policy, shop, in-app, quest and boss components by building them
 * through Host and asserting on what they change. Host.Create and Host.Add take a component type
 * followed by pairs of a field name and a value, and those values fill the component's serialized
 * fields. Host.Frame advances one frame and Host.Run advances the given number of seconds.
 * Host.OpenedUrls, Host.JavaCalls and Host.QuitRequested let a test check side effects. Each test
 * sets the player prefs and static state it needs before the first frame, because Start-time logic
 * reads them.
 */
using System.Collections.Generic;
using System.Linq;
using Cymefen.Top.Common.PrivacyPolicy;
using Cymefen.Top.Global.SayolloControl;
using EngineStandIn;
using Game.Character;
using Game.Character.CharacterController;
using Game.GlobalComponent;
using Game.GlobalComponent.Config;
using Game.GlobalComponent.HelpfulAds;
using Game.GlobalComponent.Qwest;
using Game.IAP;
using Game.Items;
using Game.Mission.Boss;
using Game.Shop;
using Game.UI;
using Game.Vehicle;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Menus, screens, shop, in-app, quests and world.</summary>
public class WorldTests : EngineTest
{
    /// <summary>
    /// The active scene's name is empty until a test loads a scene, so asserting "" means nothing
    /// has loaded yet.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Creates a bare GameObject. A null parent leaves it at the scene root, and it can start
    /// inactive so a test can see whether a component turns it on.
    /// </summary>
    static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    [Fact]
    public void PrivacyPolicy_FirstLaunchStays_AcceptSavesKey_LaterLaunchSkips()
    {
        PlayerPrefs.SetInt("PrivacyPolicyAcceptedKey", 2); // only 1 counts as accepted
        var policy = Host.Create<PrivacyPolicyManager>(null, "policyLink", "https://example.org/p");
        // A stored value of 2 does not count as accepted, so the manager stays and no scene loads.
        Assert.Equal("", Scene);
        policy.ShowPrivatePolicyClicked();
        Assert.Equal(new[] { "https://example.org/p" }, Host.OpenedUrls);
        // Accepting stores 1 under the same key and loads the Menu scene.
        policy.AcceptButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicyAcceptedKey"));
        Assert.Equal("Menu", Scene);
        // A second manager created after acceptance sends the game straight on to Menu, which
        // shows that later launches skip the policy.
        SceneManager.LoadScene("Policy");
        Host.Create<PrivacyPolicyManager>();
        Assert.Equal("Menu", Scene);
        policy.CloseButtonClicked();
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// The target turns on only when both limits are met. With 4 cores and 2048 MB it is enabled.
    /// Three cores fail even with 8192 MB, and 2047 MB fails even with 8 cores.
    /// </summary>
    [Theory]
    [InlineData(4, 2048, true)]
    [InlineData(3, 8192, false)]
    [InlineData(8, 2047, false)]
    public void DevicesRestrictor_NeedsFourCoresAnd2048Mb(int cores, int memoryMb, bool enabled)
    {
        var target = Obj("Sayollo", false);
        Host.SetDevice(cores, memoryMb);
        Host.Create<DevicesRestrictor>(null, "sayollo", target);
        // The check runs in the component's lifecycle, not at creation, so a frame must pass
        // before asserting.
        Host.Frame();
        Assert.Equal(enabled, target.activeSelf);
    }

    [Fact]
    public void LoadSceneController_LoadsAfterDelay_SettingMenuStateUnlessNone()
    {
        MApplication.MenuState = Constants.MenuState.None;
        Host.Create<LoadSceneController>(null, "SceneToLoad", Constants.Scenes.Game,
            "MenuState", Constants.MenuState.SelectLevel, "Delay", 1f).Load();
        // With a 1 second delay, the scene is not loaded at 0.9 s but is loaded at 1.1 s.
        Host.Run(0.9f);
        Assert.Equal("", Scene);
        Host.Run(0.2f);
        Assert.Equal("Game", Scene);
        Assert.Equal(Constants.MenuState.SelectLevel, MApplication.MenuState);

        // No MenuState is given here, so it stays at its default. Loading then leaves the earlier
        // SelectLevel state in place instead of overwriting it.
        Host.Create<LoadSceneController>(null, "SceneToLoad", Constants.Scenes.Menu).Load();
        Host.Frame();
        Assert.Equal("Menu", Scene);
        Assert.Equal(Constants.MenuState.SelectLevel, MApplication.MenuState); // None left alone

        MApplication.MenuState = Constants.MenuState.None;
        // When a Loader is supplied, the scene still loads, but MApplication.MenuState is left at
        // None.
        Host.Create<LoadSceneController>(null, "SceneToLoad", Constants.Scenes.Game, "MenuState",
            Constants.MenuState.SelectLevel, "Loader", Host.Create<AsyncSceneLoader>()).Load();
        Host.Frame();
        Assert.Equal("Game", Scene);
        Assert.Equal(Constants.MenuState.None, MApplication.MenuState);
    }

    [Fact]
    public void SelectLevelController_LoadLevelScenes()
    {
        // The Levels animator is opened first so the test can check that LoadLevelScenes closes
        // the menu's current panel.
        var menu = Host.Create<MenuPanelManager>();
        var levels = Host.Create<Animator>("Levels");
        menu.OpenPanel(levels);
        var loading = Host.Add<Animator>(Obj("Loading", false));
        var select = Obj("Select");
        // LoadLevelScenes(2) hides the select panel, closes the open menu panel, shows the loading
        // animator with its "Open" bool set, and stores 2 as the selected task. The scene itself
        // loads on the next frame.
        Host.Create<SelectLevelController>(null, "LevelManager", Host.Create<TaskManager>(),
            "SelectPanel", select, "MenuManager", menu, "LoadingPanel", loading,
            "LoadSceneController", Host.Create<LoadSceneController>(null, "SceneToLoad", Constants.Scenes.Game)).LoadLevelScenes(2);
        Assert.False(select.activeSelf);
        Assert.False(levels.gameObject.activeSelf);
        Assert.True(loading.gameObject.activeSelf && loading.GetBool("Open"));
        Assert.Equal(2, TaskManager.SelectedTask);
        Host.Frame();
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void SelectModePanelController_SetAndClosePanel()
    {
        var panel = Obj("Panel", false);
        var controller = Host.Create<SelectModePanelController>(null, "panel", panel);
        controller.SetPanel();
        Assert.True(panel.activeSelf);
        controller.ClosePanel();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void UIController_ZhAtStart_EnOnRequest_ShowBanner()
    {
        // The SDK object is created first because ShowBanner reports through it.
        Host.Create<CytarenSdk>();
        var task = Obj("Task1");
        var title = Host.Add<Text>(Obj("text", true, task));
        var mode = Host.Create<Text>();
        // Each title Text is found as a child of its task object. The English and Chinese lists
        // are matched to tasks and mode labels by index.
        var ui = Host.Create<UIController>(null, "Tasks", new List<GameObject> { task },
            "levelmode_QuestTitles", new List<string> { "Escape" },
            "levelmode_QuestTitles_zh", new List<string> { "逃脱" },
            "mode", new List<Text> { mode },
            "modeName_En", new List<string> { "Story" },
            "modeName_Zh", new List<string> { "故事" });
        Host.Frame();
        // Start applies the Chinese strings without any explicit call.
        Assert.Equal(("逃脱", "故事"), (title.text, mode.text)); // Zh at Start
        ui.SetQuestTitle(Managers.Localization.LanguageType.En);
        Assert.Equal(("Escape", "Story"), (title.text, mode.text));
        ui.ShowBanner();
        // SimAdsStatus reports the simulated state of the bottom banner.
        Assert.True(CytarenSdk.SimAdsStatus("BannerBottom"));
    }

    [Fact]
    public void TextAnimation_RisesAndFadesInAndOut_ThenBackToZero()
    {
        var text = Host.Create<Text>();
        text.color = new Color(1, 1, 1, 0);
        var anim = Host.Add<TextAnimation>(text.gameObject);
        // A frame runs before ControlText so the component has finished its startup.
        Host.Frame();
        anim.ControlText();
        // After 1 s the text is fully opaque and has risen to about y = 100. About 1.1 s later it
        // has faded out and returned to y = 0.
        Host.Run(1f);
        Assert.Equal(1f, text.color.a, 1);
        Assert.Equal(100f, text.transform.localPosition.y, 0);
        Host.Run(1.1f);
        Assert.Equal(0f, text.color.a, 2);
        Assert.Equal(0f, text.transform.localPosition.y);
    }

    [Fact]
    public void TimeCounter_CountsScaledTime()
    {
        var counter = Host.Create<TimeCounter>();
        // At half time scale, 1 real second adds 0.5 s. The following second at scale 0 adds
        // nothing, which gives 0.5 in total.
        Time.timeScale = 0.5f;
        Host.Run(1f);
        Time.timeScale = 0f;
        Host.Run(1f);
        // The counted time is read from the backing field of the CountedTime property.
        Assert.Equal(0.5f, Host.Get<float>(counter, "<CountedTime>k__BackingField"), 3);
    }

    [Fact]
    public void StartCorou_ShowsRewardTenRealSecondsLater()
    {
        var panel = Host.Create<QuestCompleteUI>(null, "m_RewardText", Host.Create<Text>());
        panel.gameObject.SetActive(false);
        // UIGame is created so StartCorou can reach the quest-complete panel through it.
        Host.Create<UIGame>(null, "questCompleteUI", panel);
        Host.Create<StartCorou>().StarCo(new UniversalReward { Money = 500 });
        // Because time scale is 0, the panel still appearing shows that the 10 second wait uses
        // real time, not scaled time.
        Time.timeScale = 0f;
        Host.Run(9.9f);
        Assert.False(panel.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(panel.gameObject.activeSelf);
        // The reward text shows the money amount of 500 from the UniversalReward.
        Assert.Equal("500", Host.Get<Text>(panel, "m_RewardText").text);
    }

    /// <summary>
    /// Builds a requirement panel with its VIP, level, separator and panel objects, in that order
    /// in the returned array. The alpha curve rises linearly from 0 to 1 over 1 s. The player is
    /// set to VIP 1 and level 5, so items are judged against those values.
    /// </summary>
    static (ShopInfoRequirementPanel, CanvasGroup, GameObject[]) RequirementPanel()
    {
        var objects = new[] { "Vip", "Lvl", "Separator", "Panel" }.Select(n => Obj(n)).ToArray();
        var canvas = Host.Add<CanvasGroup>(objects[3]);
        var panel = Host.Create<ShopInfoRequirementPanel>(null, "m_Panel", objects[3], "m_CanvasPanel", canvas,
            "m_VIPObject", objects[0], "m_VIPText", Host.Add<Text>(objects[0]), "m_LvlObject", objects[1],
            "m_LvlText", Host.Add<Text>(objects[1]), "m_SeparatorObject", objects[2],
            "m_AlphaCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        PlayerInfoManager.VipLevel = 1;
        PlayerInfoManager.Level = 5;
        return (panel, canvas, objects);
    }

    /// <summary>
    /// Creates a GameItem whose shop requirements are the given VIP level and player level.
    /// </summary>
    static GameItem Item(int vip, int level) => Host.Set(Host.Create<GameItem>(), "ShopVariables", new ShopVariables { VipLvl = vip, playerLvl = level });

    [Fact]
    public void ShopInfoRequirementPanel_FadesInAndOut_Jumps()
    {
        var (panel, canvas, objects) = RequirementPanel();
        var (vipPanel, levelPanel) = (Obj("VipShop", false), Obj("LevelShop", false));
        // ShopManager is created so JumpToVIP and JumpToExp have VIP and level panels to open.
        Host.Create<ShopManager>(null, "m_VipPanel", vipPanel, "m_LevelPanel", levelPanel);
        // The item needs VIP 2 and level 9, and the player has VIP 1 and level 5, so both
        // requirements are shown.
        panel.ShowItemRequirement(Item(2, 9), false);
        Assert.Equal("VIP - 2", objects[0].GetComponent<Text>().text);
        Assert.Equal("LVL - 9", objects[1].GetComponent<Text>().text);
        // Once the 1 s curve has finished, the group is fully visible, takes raycasts and sits at
        // y = 0.
        Host.Run(1.1f);
        Assert.True(canvas.alpha == 1f && canvas.blocksRaycasts);
        Assert.Equal(0f, objects[3].transform.localPosition.y);
        // Passing true hides the panel. It fades to 0, stops blocking raycasts and ends at y = 50.
        panel.ShowItemRequirement(Item(2, 9), true);
        Host.Run(1.1f);
        Assert.True(canvas.alpha == 0f && !canvas.blocksRaycasts);
        Assert.Equal(50f, objects[3].transform.localPosition.y);
        panel.JumpToVIP();
        panel.JumpToExp();
        Assert.True(vipPanel.activeSelf && levelPanel.activeSelf);
    }

    /// <summary>
    /// A requirement is listed only when it exceeds the player's value. VIP 2 &gt; 1 and level 3 ≤
    /// 5 shows VIP only. VIP 1 is not above 1 but level 9 &gt; 5, so only the level shows. VIP 0
    /// with level 5 lacks nothing, so alpha stays at 0.
    /// </summary>
    [Theory]
    [InlineData(2, 3, true, false)]
    [InlineData(1, 9, false, true)]
    [InlineData(2, 9, true, true)]
    [InlineData(0, 5, false, false)]
    public void ShopInfoRequirementPanel_ListsWhatIsLacking_SeparatorOnlyForBoth(int vip, int level, bool vipShown, bool levelShown)
    {
        var (panel, canvas, objects) = RequirementPanel();
        panel.ShowItemRequirement(Item(vip, level), false);
        Host.Run(0.5f);
        // The separator should be active only when both the VIP and level lines are.
        Assert.Equal(new[] { vipShown, levelShown, vipShown && levelShown }, objects.Take(3).Select(o => o.activeSelf));
        Assert.Equal(vipShown || levelShown, canvas.alpha > 0f);
    }

    [Fact]
    public void InappViewController_OneRewardOffer_PolledEveryDelay_ClickOffersAd()
    {
        // The Android platform and stubbed Java answers make the SDK report that a rewarded video
        // is ready.
        Host.SetPlatform(RuntimePlatform.Android);
        Host.JavaAnswers["getSdkType"] = "VIVO";
        Host.JavaAnswers["isVideoReady"] = 1;
        Host.Create<CytarenSdk>();
        Host.Create<HelpfullAdsManager>();
        var prefab = Host.Prefab("Reward");
        var parts = new[] { "Buy", "Bonus", "Price", "Content" }.Select(n => Host.Prefab(n, prefab.transform)).ToArray();
        var view = Host.Add<InAppView>(prefab, "m_BuyButton", parts[0].AddComponent<Button>(),
            "m_BonusLabel", parts[1], "m_PriceLabel", parts[2], "m_Content", parts[3]);
        var holder = Obj("Holder");
        // The pre-existing child should be removed when the controller fills the holder, so only
        // one record remains.
        Obj("Old", true, holder);
        var click = Host.Create<AudioSource>();
        Host.Create<InappViewController>(null, "m_RewardViewObject", view, "m_RecordsHolder", holder.transform,
            "m_AudioClick", click);
        Host.Frame();
        Assert.Equal(1, holder.transform.childCount);
        var record = holder.transform.GetChild(0);
        // The reward offer hides the bonus and price labels and shows only its content.
        Assert.Equal(new[] { false, false, true }, new[] { "Bonus", "Price", "Content" }.Select(n => record.Find(n).gameObject.activeSelf));
        var button = record.GetComponentInChildren<Button>();
        Assert.True(button.interactable);
        Host.JavaAnswers["isVideoReady"] = 0;
        // After the video turns unavailable, the button stays interactable at 0.8 s and turns off
        // by 1.2 s. This shows that readiness is polled at an interval between those two times.
        Host.Run(0.8f);
        Assert.True(button.interactable);
        Host.Run(0.4f);
        Assert.False(button.interactable);
        // Clicking asks the SDK to play a video and plays the click sound.
        button.onClick.Invoke();
        Assert.Contains("playVideo()", Host.JavaCalls);
        Assert.True(click.isPlaying);
    }

    /// <summary>
    /// Builds a quest with a car branch and a weapon branch, each holding a buy-item node. There
    /// are two weapon rewards with IDs 0 and 1 and two cars with IDs 10 and 11. Only car 10 has a
    /// drivable prefab, and ShopManager and PoolManager are created for the quest to use.
    /// </summary>
    static (StartSpontaiousQuest, GameItem[], GameItemVehicle[]) Quest()
    {
        Host.Create<ShopManager>();
        Host.Create<PoolManager>();
        var weapons = new[] { Item(0, 0), Item(0, 0) };
        weapons[1].ID = 1;
        var car = Host.Prefab("Car");
        car.AddComponent<DrivableVehicle>();
        var cars = new[] { Host.Create<GameItemVehicle>(null, "ID", 10, "VehiclePrefab", car), Host.Create<GameItemVehicle>(null, "ID", 11) };
        Host.Create<ItemsManager>(null, "m_Items", cars);
        var branches = new[] { Obj("CarBranch"), Obj("WeaponBranch") };
        // This flag marks the first branch's node as the one that rewards a car.
        Host.Add<QuestNodeBuyItem>(Obj("Buy", true, branches[0])).BuyItemReward.rewardIsACarNotAWeapon = true;
        Host.Add<QuestNodeBuyItem>(Obj("Buy", true, branches[1]));
        var quest = Host.Create<StartSpontaiousQuest>(null, "spontaneousQuestBranches", branches,
            "bunchOfWeaponRewards", weapons, "bunchOfVehicleRewards", cars);
        return (quest, weapons, cars);
    }

    [Fact]
    public void StartSpontaiousQuest_PicksBranchAndRewards_SummonsAndHidesCarThroughPool()
    {
        var (quest, weapons, cars) = Quest();
        // Car 11 is marked as bought before the first frame, so the car draw can only land on car
        // 10.
        PlayerPrefs.SetInt("BoughtItem_11", 1);
        Host.Frame();
        Assert.Same(quest.spontaneousQuestBranches[0], quest.spontaneousQuestBranche);
        Assert.Contains(quest.rewardItemWeapon, weapons);
        Assert.Same(cars[0], quest.rewardItemCar);
        quest.SummonCar(new Vector3(1, 0, 2));
        var car = quest.questCar;
        Assert.True(car.activeSelf && car.GetComponent<DrivableVehicle>() != null);
        Assert.True(car.transform.position == new Vector3(1, 0, 2));
        // Hiding deactivates the car rather than destroying it, so the next SummonCar returns the
        // same object.
        quest.HideTheCar();
        Assert.False(car.activeSelf);
        quest.SummonCar(Vector3.zero);
        Assert.Same(car, quest.questCar);
        Assert.True(car.activeSelf);
        quest.HideTheCar();
        // Taking the pooled car out from elsewhere leaves it active. The quest must then spawn a
        // different instance, so the two never share an object.
        var reused = PoolManager.Instance.GetFromPool(cars[0].VehiclePrefab);
        quest.SummonCar(Vector3.zero);
        Assert.True(reused.activeSelf);
        Assert.NotSame(reused, quest.questCar);
    }

    [Fact]
    public void StartSpontaiousQuest_RewardDrawsSkipBoughtItems_DropBranchWhenNoneLeft()
    {
        var (quest, weapons, cars) = Quest();
        Host.Frame();
        // Weapon 0 is bought, so a fresh draw must return the weapon with ID 1.
        PlayerPrefs.SetInt("BoughtItem_0", 1);
        quest.spontaneousQuestBranche = quest.spontaneousQuestBranches[1];
        quest.RandomiseTheRewards();
        Assert.Same(weapons[1], quest.rewardItemWeapon);
        Assert.NotNull(quest.spontaneousQuestBranche);
        // Once every car is bought, the car reward becomes null and the branch is dropped as well.
        PlayerPrefs.SetInt("BoughtItem_10", 1);
        PlayerPrefs.SetInt("BoughtItem_11", 1);
        quest.spontaneousQuestBranche = quest.spontaneousQuestBranches[0];
        quest.RandomiseTheRewards();
        Assert.Null(quest.rewardItemCar);
        Assert.Null(quest.spontaneousQuestBranche);
    }

    [Fact]
    public void InAppFullscreen_ClickOpensNothing()
    {
        // Clicking opens no URL, even though a link is set.
        Host.Create<InAppFullscreen>(null, "Link", "https://example.org/ad").Click();
        Assert.Empty(Host.OpenedUrls);
    }

    [Fact]
    public void GunSFX_EmitsOneParticlePerEmitterAtPositionAndDirection()
    {
        var gun = Host.Prefab("Gun");
        gun.AddComponent<ParticleSystem>();
        Host.Prefab("Smoke", gun.transform).AddComponent<ParticleSystem>();
        gun.AddComponent<GunSFX>();
        // An instance of the prefab is used, so the gun and its Smoke child each have a particle
        // system.
        var sfx = Object.Instantiate(gun).GetComponent<GunSFX>();
        sfx.Emit(new Vector3(1, 2, 3), Vector3.right);
        Assert.True(sfx.transform.position == new Vector3(1, 2, 3));
        Assert.True(sfx.transform.forward == Vector3.right);
        // Each particle system emits exactly one particle.
        Assert.Equal(new[] { 1, 1 }, sfx.GetComponentsInChildren<ParticleSystem>().Select(p => p.particleCount));
    }

    static (BossMovment, BossAnimationController, NavMeshAgent) Boss()
    {
        var go = Obj("Boss");
        var anim = Host.Add<BossAnimationController>(go, "m_Animator", Host.Add<Animator>(go));
        var agent = Host.Add<NavMeshAgent>(go);
        // The speed modifier of 1.2 scales the speed passed to the animator.
        return (Host.Add<BossMovment>(go, "m_BossAnimationController", anim, "m_NavMeshAgent", agent, "m_SpeedModifier", 1.2f), anim, agent);
    }

    [Fact]
    public void BossMovment_TurnsMovesStopsAndAnimatesSpeed()
    {
        var (boss, anim, agent) = Boss();
        // The last argument appears to force the turn, since the same call with false does not
        // turn a dead boss.
        boss.Rotate(0f, 90f, 0f, true);
        Assert.True(boss.transform.forward == Vector3.right);
        boss.RotateToTarget(new Vector3(0, 0, 10), Mathf.PI / 2, true);
        Assert.True(boss.transform.forward == Vector3.forward);
        boss.SetDestination(new Vector3(0, 0, 10));
        Host.Run(0.04f);
        // The animator's Speed is 4.2, which equals the NavMeshAgent's default speed of 3.5 times
        // the modifier of 1.2.
        Assert.Equal(4.2f, anim.GetComponent<Animator>().GetFloat("Speed"), 3);
        boss.Stoping(true);
        Assert.True(agent.isStopped);
        boss.Stoping(false);
        Assert.False(agent.isStopped);
    }

    [Fact]
    public void BossMovment_DeadBossNeitherTurnsMovesNorResumes()
    {
        var (boss, anim, agent) = Boss();
        // With m_Die set, CanPlayAction is false. This blocks every turn, every new path, and
        // resuming from a stop.
        anim.m_Die = true;
        Assert.False(anim.CanPlayAction());
        boss.Rotate(0f, 90f, 0f, false);
        boss.RotateToTarget(Vector3.right, 1f, false);
        Assert.True(boss.transform.forward == Vector3.forward);
        boss.SetDestination(new Vector3(0, 0, 10));
        Assert.False(agent.hasPath);
        boss.Stoping(false);
        Assert.True(agent.isStopped);
    }

    [Fact]
    public void OnHitDecision_TrueWithinTimeInterval()
    {
        var decision = ScriptableObject.CreateInstance<OnHitDecision>();
        decision.timeInterval = 0.5f;
        var hit = Host.Create<HitEntity>();
        var controller = Host.Create<StateController>(null, "m_HitEntity", hit);
        // The hit is recorded at t = 1. At 1.4 s the 0.4 s gap is within the 0.5 s interval, and
        // at 1.6 s the 0.6 s gap exceeds it.
        Host.Run(1f);
        hit.m_LastHitTime = Time.time;
        Host.Run(0.4f);
        Assert.True(decision.Decide(controller));
        Host.Run(0.2f);
        Assert.False(decision.Decide(controller));
    }

    [Fact]
    public void RespawnObject_EnterShowsFirst_SecondExitShowsSecond()
    {
        var (first, second) = (Obj("First", false), Obj("Second"));
        var respawn = Host.Create<RespawnObject>(null, "gameObject1", first, "gameObject2", second);
        // Only colliders tagged QuestPoint affect the respawn, so the first trigger with an
        // untagged collider changes nothing.
        var point = Host.Create<Collider>();
        point.tag = "QuestPoint";
        Host.TriggerEnter(respawn.gameObject, Host.Create<Collider>());
        Assert.False(first.activeSelf);
        Host.TriggerEnter(respawn.gameObject, point);
        Assert.True(first.activeSelf && !second.activeSelf);
        // The first exit leaves the objects as they are. The second exit hides the first object
        // and shows the second.
        Host.TriggerExit(respawn.gameObject, point);
        Assert.True(first.activeSelf);
        Host.TriggerExit(respawn.gameObject, point);
        Assert.True(!first.activeSelf && second.activeSelf);
    }
}
