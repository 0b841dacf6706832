/*
 * Tests for the gambling mini-games. A manager takes the stake from Currency on a move, lets its
 * gamble instance play, then pays stake times the matching multiplier, reporting each state and
 * money change through static events the test records. Manager builds the shared setup; Machine3D,
 * UiMachine, the video poker table and FixedGamble supply the tables. Host.Run advances time so
 * timers, reel stops and card turns can be checked at set moments. Separate cases cover stake
 * choice, prize lookup, hand rating, the result screen and closing a game mid-round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.Game;
using Code.Game.Character.CharacterController;
using Code.Game.Gambles;
using Code.Game.Gambles.Pocker;
using Code.Game.Gambles.Pocker.Cards;
using Code.Game.Gambles.SlotMachine;
using Code.Game.Gambles.UI;
using EngineStandIn;
using Game.Character;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// StartGambling defines the combination from the preset result at once, so a move is scored within
/// the same call.
/// </summary>
public class FixedGamble : Gamble
{
    public List<Slot> result;
    public override void StartGambling() => DefineCombination(new SlotCombination(result));
}

public class GamblingTests : EngineTest, IDisposable
{
    readonly List<GambleState> states = new List<GambleState>();
    readonly List<int> moneys = new List<int>();
    BetManager bets;
    GameObject ui;
    readonly Slot A = S(40), B = S(100), C = S(200);

    public GamblingTests()
    {
        // The events are static, so the handlers are removed in Dispose, which xUnit calls after
        // each test; otherwise later tests would keep adding to these lists.
        GambleManager.OnGambleStateChanged += states.Add;
        GambleManager.OnGambleMoneyChanged += moneys.Add;
    }

    public void Dispose()
    {
        GambleManager.OnGambleStateChanged -= states.Add;
        GambleManager.OnGambleMoneyChanged -= moneys.Add;
    }

    /// <summary>
    /// Only the id is set. The UI machine test expects a reel's panel to stop at minus its target
    /// slot's id.
    /// </summary>
    static Slot S(int id) => Host.Set(ScriptableObject.CreateInstance<Slot>(), "id", id);

    /// <summary>
    /// An empty pattern, as in P(2), is expected to match any result.
    /// </summary>
    static SlotsManager.Prize P(int multiplier, params Slot[] pattern)
        => Host.Set(Host.Set(new SlotsManager.Prize(), "pattern", new SlotCombination(pattern.ToList())), "multiplier", multiplier);

    // The player holding money, stakes {10, 50} with 10 picked, the camera, a closed UI.
    T Manager<T>(Component prefab, string table, object entries, int money = 100) where T : GambleManager
    {
        var cam = Host.Create<Camera>("camera");
        Host.Add<CameraManager>(cam.gameObject, "UnityCamera", cam);
        Currency.SetValue(money);
        // Stake 10 is picked, so each move first takes 10, and money events start at 90 from the
        // default 100.
        bets = Host.Create<BetManager>("bets", "bets", new[] { 10, 50 });
        bets.SetCurrentBetByIndex(0);
        ui = new GameObject("ui");
        ui.SetActive(false);
        // table names the game's own payout field, prizes for slots and payTable for poker, and
        // entries fills it.
        return Host.Create<T>("manager", "MinigameUi", ui, "gamble", prefab, "betManager", bets, table, entries);
    }

    /// <summary>
    /// GambleInst is the table the manager created from the prefab. It is read through Host.Get
    /// because the tests need its reels and cards.
    /// </summary>
    static Gamble Table(GambleManager m) => Host.Get<Gamble>(m, "GambleInst");

    static SlotMachine Machine3D(params Slot[] slots)
    {
        var root = Host.Prefab("machine");
        // Reel time 3 and timeToStopRotation 2 fit the 3D test: the move is scored after 2 seconds
        // and the reels rest after 3.
        var reels = Enumerable.Range(0, 3).Select(i => Host.Add<ReelRotation>(Host.Prefab("reel", root.transform), "time", 3)).ToArray();
        return Host.Add<SlotMachine>(root, "reels", reels, "timeToStopRotation", 2, "slots", slots);
    }

    static readonly string[] Symbols = { "diamondUi", "cherryUi", "sevenUi", "lemonUi", "horseshoeUi", "heartUi" };

    static UiSlotMachine UiMachine(params Slot[] slots)
    {
        var root = Host.Prefab("uiMachine");
        var reels = new UiReelRotation[3];
        for (var i = 0; i < 3; i++)
        {
            var reel = Host.Prefab("reel", root.transform);
            reel.AddComponent<AudioSource>();
            // Each reel gets a scrolling panel and six symbol rects at (0, 50), and the test
            // checks they return there after a stop.
            var fields = new List<object> { "scrollingPanel", Host.Prefab("panel", reel.transform).AddComponent<RectTransform>() };
            foreach (var name in Symbols)
            {
                var symbol = Host.Prefab(name, reel.transform).AddComponent<RectTransform>();
                symbol.anchoredPosition = new Vector2(0, 50);
                fields.AddRange(new object[] { name, symbol });
            }
            reels[i] = Host.Add<UiReelRotation>(reel, fields.ToArray());
        }
        return Host.Add<UiSlotMachine>(root, "reels", reels, "timeToStopRotation", 2, "slots", slots);
    }

    [Fact]
    public void Stakes_OnlyThoseCurrencyCovers()
    {
        Currency.SetValue(100);
        var seen = new List<(int, int)>();
        BetChanged record = (i, v) => seen.Add((i, v));
        BetManager.OnBetChanged += record;
        var bet = Host.Create<BetManager>("bets", "bets", new[] { 10, 50, 200 });
        bet.SetCurrentBetByIndex(1);
        bet.SetCurrentBetByIndex(2);
        bet.SetCurrentBetByValue(10);
        Assert.Equal((1, 50), (bet.GetNextBetIndex(), bet.GetNextBetValue()));
        Assert.Equal(50, bet.GetMaxBetValue());
        bet.ResetBet();
        BetManager.OnBetChanged -= record;
        // Creation reports (-1, 0). Index 2 (200) cannot be covered by 100, so it is reported as
        // (-1, 0) instead of being set. The next affordable stake after 10 is 50, which is also
        // the highest.
        Assert.Equal(new[] { (-1, 0), (1, 50), (-1, 0), (0, 10), (-1, 0) }, seen);
    }

    [Fact]
    public void SlotMachine3D_ScoredAtTimerAndPaid()
    {
        var m = Manager<SlotsManager>(Machine3D(A), "prizes", new[] { P(5, A, A, A) });
        m.StartMiniGame();
        m.MakeAMove();
        var reels = Table(m).GetComponentsInChildren<ReelRotation>();
        // At 1 second the machine is still spinning. At 2.1 it has scored 10 × 5 = 50 onto 90, and
        // by 3.1 every reel rests at Euler(40, 0, 0).
        Host.Run(1);
        Assert.Equal(new[] { GambleState.Gambling }, states);
        Assert.NotEqual(Quaternion.Euler(40, 0, 0), reels[0].transform.localRotation);
        Host.Run(1.1f);
        Assert.Equal(new[] { GambleState.Gambling, GambleState.Win }, states);
        Assert.Equal(new[] { 90, 140 }, moneys);
        Assert.Equal(140, Currency.GetValue());
        Host.Run(1);
        Assert.All(reels, r => Assert.Equal(Quaternion.Euler(40, 0, 0), r.transform.localRotation));
    }

    [Fact]
    public void UiSlotMachine_ReelsStopOnPicksSymbolsBack()
    {
        // A fixed seed keeps the reels' picks the same from run to run.
        UnityEngine.Random.InitState(3);
        var slots = Enumerable.Range(0, 6).Select(i => S(i * 100)).ToArray();
        // Six slots with ids 0 to 500 and a prize with an empty pattern, so any stop wins 2 × 10:
        // 90 + 20 = 110.
        var m = Manager<SlotsManager>(UiMachine(slots), "prizes", new[] { P(2) });
        m.StartMiniGame();
        m.MakeAMove();
        var machine = (UiSlotMachine)Table(m);
        var reels = machine.GetComponentsInChildren<UiReelRotation>();
        Host.Run(0.5f);
        var panel = (RectTransform)reels[0].transform.Find("panel");
        Assert.True(panel.anchoredPosition.y > 0 && reels[0].GetComponent<AudioSource>().isPlaying);
        ((RectTransform)reels[0].transform.Find("heartUi")).anchoredPosition = Vector2.zero;
        machine.StopSpinning();
        foreach (var reel in reels)
        {
            // Each panel ends at minus its target slot's id, every symbol is back at (0, 50), and
            // the sound has stopped.
            Assert.Equal(new Vector2(0, -reel.GetTargetSlot().GetId()), ((RectTransform)reel.transform.Find("panel")).anchoredPosition);
            Assert.All(Symbols, s => Assert.Equal(new Vector2(0, 50), ((RectTransform)reel.transform.Find(s)).anchoredPosition));
            Assert.False(reel.GetComponent<AudioSource>().isPlaying);
        }
        Assert.Equal(new[] { GambleState.Gambling, GambleState.Win }, states);
        Assert.Equal(110, Currency.GetValue());
    }

    [Fact]
    public void Videopoker_DealShownNotPaid_DrawRatedAndPaid()
    {
        // Ten hearts, no five of them in a row: every hand is a flush of ten different ranks.
        var deck = new[] { 2, 3, 4, 6, 7, 8, 10, 12, 13, 14 }.Select(r =>
        {
            var card = Host.Prefab("deck" + r).AddComponent<Card>();
            card.SetRank((CardRank)r);
            card.SetSuit(CardSuit.Hearts);
            card.gameObject.AddComponent<Image>().sprite = new Sprite();
            return card;
        }).ToArray();
        var root = Host.Prefab("poker");
        // Five table cards, each with a backside child shown while the card is face down.
        var table = Enumerable.Range(0, 5).Select(i =>
        {
            var go = Host.Prefab("card" + i, root.transform);
            go.AddComponent<Image>();
            Host.Add<InteractableCard>(go, "backside", Host.Prefab("back", go.transform));
            return go.AddComponent<Card>();
        }).ToArray();
        Host.Add<CardTable>(root, "cards", table);
        var pay = Host.Set(Host.Set(new PokerManager.Payout(), "hand", PokerHand.Flush), "multiplier", 6);
        // Only a flush pays, at six times the stake, and with this deck every hand is one.
        var m = Manager<PokerManager>(Host.Add<Videopoker>(root, "deck", Host.Create<Deck>("deck", "cards", deck)), "payTable", new[] { pay });
        m.StartMiniGame();
        Host.Frame();
        m.MakeAMove();
        var cards = CardTable.GetInstance().GetCards();
        // Right after the deal the backs are up. After 1.1 seconds they are down, and each card
        // shows the sprite of the deck card with its rank.
        Assert.True(cards[0].transform.Find("back").gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.False(cards[0].transform.Find("back").gameObject.activeSelf);
        Assert.Same(deck.First(d => d.GetRank() == cards[0].GetRank()).GetComponent<Image>().sprite, cards[0].GetComponent<Image>().sprite);
        // The deal alone is not scored, so only Gambling is reported.
        Assert.Equal(new[] { GambleState.Gambling }, states);
        var dealt = cards.Select(c => c.GetRank()).ToArray();
        cards[0].GetComponent<InteractableCard>().SetSelected(true);
        cards[1].GetComponent<InteractableCard>().SetSelected(true);
        // Cards 0 and 1 are held. The draw replaces the other three with ranks not in the deal, so
        // only the held ranks are shared with it.
        m.MakeAMove();
        Host.Run(1.1f);
        var hand = cards.Select(c => c.GetRank()).ToArray();
        Assert.Equal(dealt.Take(2).OrderBy(r => r), hand.Intersect(dealt).OrderBy(r => r));
        Assert.Equal(new[] { GambleState.Gambling, GambleState.Win }, states);
        // The draw pays 10 × 6 = 60 onto the 90 left after the stake.
        Assert.Equal(new[] { 90, 150 }, moneys);
        Assert.Equal(150, Currency.GetValue());
        // Closed after a deal, the hand is lost: the next move deals again.
        m.MakeAMove();
        m.gameObject.SetActive(false);
        m.gameObject.SetActive(true);
        m.StartMiniGame();
        Host.Frame();
        m.MakeAMove();
        // 150 − 10 for the lost deal − 10 for the new one gives 130.
        Assert.Equal(130, Currency.GetValue());
    }

    [Fact]
    public void MiniGameScreen_StatesShownAndClosed()
    {
        var m = Manager<SlotsManager>(UiMachine(A), "prizes", new[] { P(3, A, A, A) });
        GameObject Go(string name) => new GameObject(name);
        var win = Go("win");
        var lose = Go("lose");
        var bg = Go("bg");
        var back = Go("back");
        var particles = Go("particles").AddComponent<ParticleSystem>();
        var coins = Go("coins").AddComponent<AudioSource>();
        // The result screen has win and lose views, a background, a back button, particles and a
        // coins sound delayed by 0.5 seconds.
        Host.Add<UiGambleManager>(ui, "viewGambleResult", Host.Create<ViewGambleResult>("result", "winView", win, "loseView", lose),
            "viewGambleBG", bg, "viewBackButton", back, "uiParticleSystem", Host.Create<UIParticleSystem>("ps", "particles", particles),
            "coinsSound", coins, "coinsSoundDelay", 0.5f);
        m.StartMiniGame();
        var table = Table(m);
        // A second StartMiniGame reuses the table instead of making another.
        m.StartMiniGame();
        Assert.Same(table, Table(m));
        Assert.True(ui.activeSelf);
        Host.Run(0.2f);
        var cam = CameraManager.Instance.UnityCamera.transform;
        // After 0.2 seconds the camera faces the table placed at (0, 300, 3.4).
        Assert.Equal((table.transform.position - cam.position).normalized, cam.forward);
        Assert.Equal(new Vector3(0, 300, 3.4f), table.transform.position);
        m.MakeAMove();
        // During a move the background, back button and particles are hidden. They return with the
        // win view when the reels stop.
        Assert.False(bg.activeSelf || back.activeSelf || particles.isPlaying);
        ((UiSlotMachine)table).StopSpinning();
        Assert.True(bg.activeSelf && back.activeSelf && win.activeSelf && particles.isPlaying);
        Assert.False(lose.activeSelf || coins.isPlaying);
        // The coins sound starts only after its 0.5-second delay.
        Host.Run(0.6f);
        Assert.True(coins.isPlaying);
        // With no prizes left, the next move loses.
        Host.Set(m, "prizes", new SlotsManager.Prize[0]);
        m.MakeAMove();
        ((UiSlotMachine)table).StopSpinning();
        Assert.True(lose.activeSelf && bg.activeSelf && !win.activeSelf && !particles.isPlaying);
        // Stake to 90, win 3 × 10 to 120, stake to 110; the loss still reports the unchanged 110.
        Assert.Equal(new[] { 90, 120, 110, 110 }, moneys);
        m.gameObject.SetActive(false);
        Assert.False(ui.activeSelf || bg.activeSelf);
        // Deactivating the manager closes the UI and destroys the table, which then compares equal
        // to null.
        Assert.True(table == null);
    }

    [Fact]
    public void PlayerDetector_OnlyCharacterSensorFires()
    {
        var entered = 0;
        var onEnter = new UnityEvent();
        onEnter.AddListener(() => entered++);
        var detector = Host.Create<PlayerDetector>("detector", "onCharacterEnter", onEnter);
        var player = Host.Create<Collider>("player");
        Host.Add<CharacterSensor>(player.gameObject);
        // A collider without a CharacterSensor does not raise onCharacterEnter.
        Host.TriggerEnter(detector.gameObject, Host.Create<Collider>("car"));
        Assert.Equal(0, entered);
        Host.TriggerEnter(detector.gameObject, player);
        Assert.Equal(1, entered);
    }

    [Theory]
    [InlineData("AAA", 10)]
    [InlineData("BCA", 3)]
    [InlineData("AAC", 2)]
    [InlineData("BCC", 0)]
    public void PrizeTable_FirstEqualPatternPays(string result, int multiplier)
    {
        // The first matching prize in list order pays, and the cases show result order does not
        // matter. BCA meets A,B for 3; AAC fails AAA and A,B but meets A for 2; BCC meets none.
        var slots = result.Select(c => c == 'A' ? A : c == 'B' ? B : C).ToList();
        var prefab = Host.Add<FixedGamble>(Host.Prefab("fixed"), "result", slots);
        var m = Manager<SlotsManager>(prefab, "prizes", new[] { P(10, A, A, A), P(3, A, B), P(2, A) });
        m.StartMiniGame();
        m.MakeAMove();
        Assert.Equal(multiplier > 0 ? GambleState.Win : GambleState.Lose, m.GetCurrentGambleState());
        // Money is 90 after the stake plus 10 × multiplier.
        Assert.Equal(90 + 10 * multiplier, Currency.GetValue());
    }

    [Theory]
    [InlineData("AS KS QS JS TS", PokerHand.RoyalFlush)]
    [InlineData("9H KH QH JH TH", PokerHand.StraightFlush)]
    [InlineData("AH 2H 3H 4H 5H", PokerHand.StraightFlush)]
    [InlineData("5S 5D 5C 5H 2S", PokerHand.FourOfAKind)]
    [InlineData("5S 5D 5C 2H 2S", PokerHand.FullHouse)]
    [InlineData("2H 7H 9H JH KH", PokerHand.Flush)]
    [InlineData("9S TD JC QH KS", PokerHand.Straight)]
    [InlineData("AS 2D 3C 4H 5S", PokerHand.Straight)]
    [InlineData("QS KD AC 2H 3S", PokerHand.Nothing)]
    [InlineData("7S 7D 7C 2H KS", PokerHand.ThreeOfAKind)]
    [InlineData("7S 7D 2C 2H KS", PokerHand.TwoPair)]
    [InlineData("JS JD 2C 4H KS", PokerHand.JacksOrBetter)]
    [InlineData("TS TD 2C 4H KS", PokerHand.Nothing)]
    public void CardCombination_RatesHand(string hand, PokerHand expected)
    {
        var cards = hand.Split(' ').Select(s => Host.Create<Card>(s,
            "rank", (CardRank)("23456789TJQKA".IndexOf(s[0]) + 2), "suit", (CardSuit)"CDHS".IndexOf(s[1]))).ToArray();
        Assert.Equal(expected, new CardCombination(cards).GetHand());
    }

    [Fact]
    public void NoMove_WithoutStakeOrWithTooLittleMoney()
    {
        var m = Manager<SlotsManager>(Host.Add<FixedGamble>(Host.Prefab("fixed"), "result", new List<Slot> { A }), "prizes", new[] { P(2) });
        // With no stake picked, the move does nothing.
        bets.ResetBet();
        m.StartMiniGame();
        m.MakeAMove();
        bets.SetCurrentBetByIndex(1);
        // A stake of 50 against money 20 also blocks the move, so no state or money event is
        // raised.
        Currency.SetValue(20);
        m.StartMiniGame();
        m.MakeAMove();
        Assert.Empty(states);
        Assert.Empty(moneys);
        Assert.Equal(20, Currency.GetValue());
    }

    [Fact]
    public void StopSpinningBeforeTimer_ScoredOnce_AgainstOneStake()
    {
        var m = Manager<SlotsManager>(Machine3D(A), "prizes", new[] { P(5, A, A, A) });
        m.StartMiniGame();
        m.MakeAMove();
        var machine = (SlotMachine)Table(m);
        Host.Run(0.5f);
        // A second move while spinning neither restarts nor charges again, so money stays 90.
        m.MakeAMove();
        Assert.Equal(90, Currency.GetValue());
        // StopSpinning snaps every reel to rest at once. A later call after scoring does not score
        // again.
        machine.StopSpinning();
        Assert.All(machine.GetComponentsInChildren<ReelRotation>(), r => Assert.Equal(Quaternion.Euler(40, 0, 0), r.transform.localRotation));
        Host.Run(3);
        machine.StopSpinning();
        Assert.Equal(new[] { GambleState.Gambling, GambleState.Win }, states);
        Assert.Equal(140, Currency.GetValue());
        // Closed mid-spin, the round's stake is lost and the next move plays.
        m.MakeAMove();
        m.gameObject.SetActive(false);
        m.gameObject.SetActive(true);
        m.StartMiniGame();
        m.MakeAMove();
        // 140 − 10 for the abandoned round − 10 for the new one gives 120.
        Assert.Equal(120, Currency.GetValue());
    }
}
