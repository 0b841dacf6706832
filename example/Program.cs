/*
 * Builds a slot-machine scene, plays one spin and prints the result. The setup makes a camera, six
 * Slot assets, a three-reel UiSlotMachine, a bet list, a prize table, a SlotsManager, the
 * mini-game UI and a trigger that calls StartMiniGame when the player's collider enters it. The
 * run then sets the money to 500, steps a frame, fires the trigger, picks the first bet and makes
 * one move. It keeps stepping frames until the state leaves Gambling or 1000 frames pass. The
 * handler on Gamble.OnGambleCombinationDefined is added before the move so that the spin's
 * combination is captured for printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Game;
using Code.Game.Character.CharacterController;
using Code.Game.Gambles;
using Code.Game.Gambles.SlotMachine;
using Code.Game.Gambles.UI;
using EngineStandIn;
using Game.Character;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The host's part for one visit to the UI slot machine: builds the scene from the game's classes,
/// walks the player in, stakes the first bet, spins and prints the slots, the state and the money.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.LogToConsole = false;

        var camera = new GameObject("Camera").AddComponent<Camera>();
        Host.Add<CameraManager>(camera.gameObject, "UnityCamera", camera);

        // Ids run 0, 100, 200, 300, 400 and 500, one for each symbol in list order.
        var slots = new[] { "Diamond", "Cherry", "Seven", "Lemon", "Horseshoe", "Heart" }.Select((name, i) =>
        {
            var slot = Host.Set(ScriptableObject.CreateInstance<Slot>(), "id", i * 100);
            slot.name = name;
            return slot;
        }).ToArray();

        var machine = Host.Prefab("UiSlotMachine");
        var reels = new UiReelRotation[3];
        for (var r = 0; r < reels.Length; r++)
        {
            var reel = Host.Prefab("Reel " + r, machine.transform);
            reel.AddComponent<AudioSource>();
            // Alternating field name and value pairs: the scrolling panel, then one panel for each
            // symbol.
            var fields = new List<object> { "scrollingPanel", Panel("Panel", reel) };
            foreach (var symbol in new[] { "diamondUi", "cherryUi", "sevenUi", "lemonUi", "horseshoeUi", "heartUi" })
                fields.AddRange(new object[] { symbol, Panel(symbol, reel) });
            reels[r] = Host.Add<UiReelRotation>(reel, fields.ToArray());
        }
        var slotMachine = Host.Add<UiSlotMachine>(machine, "reels", reels, "timeToStopRotation", 3, "slots", slots);

        // The stakes are 10, 50 and 100, and index 0 picks 10.
        var bets = Host.Create<BetManager>("Bets", "bets", new[] { 10, 50, 100 });
        // SlotsManager pays the first pattern that Equals the result, so three Sevens is checked
        // before the Cherry patterns.
        var prizes = new[]
        {
            Prize(new List<Slot> { slots[2], slots[2], slots[2] }, 50),
            Prize(new List<Slot> { slots[1], slots[1] }, 5),
            Prize(new List<Slot> { slots[1] }, 2)
        };
        var minigameUi = new GameObject("MinigameUi");
        minigameUi.SetActive(false);
        var manager = Host.Create<SlotsManager>("SlotsManager",
            "MinigameUi", minigameUi, "gamble", slotMachine, "betManager", bets, "prizes", prizes);

        var particles = Host.Create<UIParticleSystem>("Particles", "particles", new GameObject("Coins").AddComponent<ParticleSystem>());
        var result = Host.Create<ViewGambleResult>("Result", "winView", new GameObject("Win"), "loseView", new GameObject("Lose"));
        Host.Add<UiGambleManager>(minigameUi, "viewGambleResult", result, "viewGambleBG", new GameObject("Background"),
            "viewBackButton", new GameObject("Back"), "uiParticleSystem", particles,
            "coinsSound", new GameObject("CoinsSound").AddComponent<AudioSource>(), "coinsSoundDelay", 0.5f);

        var onCharacterEnter = new UnityEvent();
        // Entering the detector's trigger opens the mini-game.
        onCharacterEnter.AddListener(manager.StartMiniGame);
        var detector = new GameObject("SlotMachineEntrance");
        detector.AddComponent<Collider>().isTrigger = true;
        Host.Add<PlayerDetector>(detector, "onCharacterEnter", onCharacterEnter);

        var player = new GameObject("Player");
        player.AddComponent<CharacterSensor>();
        var playerCollider = player.AddComponent<Collider>();

        SlotCombination spun = null;
        // If no combination is reported, spun stays null.
        Gamble.OnGambleCombinationDefined += combination => spun = (SlotCombination)combination;
        Currency.SetValue(500);
        Host.Frame();
        Host.TriggerEnter(detector, playerCollider);
        bets.SetCurrentBetByIndex(0);
        // With Money at 10 or more, StartRound stakes 10 and starts the spin. Otherwise nothing
        // starts and the loop below exits at once.
        manager.MakeAMove();
        // The 1000-frame bound ends the loop even if no result ever arrives.
        for (var frames = 0; frames < 1000 && manager.GetCurrentGambleState() == GambleState.Gambling; frames++)
            Host.Frame();

        Console.WriteLine("Slots: " + string.Join(", ", spun.GetSlots().Select(slot => slot.name)));
        Console.WriteLine("State: " + manager.GetCurrentGambleState());
        Console.WriteLine("Money: " + Currency.GetValue());
    }

    private static RectTransform Panel(string name, GameObject reel)
        => Host.Prefab(name, reel.transform).AddComponent<RectTransform>();

    private static SlotsManager.Prize Prize(List<Slot> pattern, int multiplier)
    {
        var prize = new SlotsManager.Prize();
        Host.Set(prize, "pattern", new SlotCombination(pattern));
        return Host.Set(prize, "multiplier", multiplier);
    }
}
