/*
 * Tests for the image-state and colour-pack components. Small builders fill private fields through
 * Host.Set, so each case can assemble palette colours, packs and transitors without scenes or
 * assets. The case then drives them and reads back the image's colour, sprite and scale.
 * Transition flags decide which of the tint, sprite and scale data a transitor applies, and
 * several cases check that data outside the flags is left alone or restored.
 */
using System.Linq;
using Cymefen.CustomizableUI;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomizableUITests : EngineTest
{
    static readonly Color A = Color.red, B = Color.blue;
    static readonly Sprite On = new Sprite(), Off = new Sprite(), Def = new Sprite();

    /// <summary>
    /// Host.Set returns the object it filled, so builders nest it and return its result directly.
    /// </summary>
    static PaletteColor Pal(Color c) => Host.Set(ScriptableObject.CreateInstance<PaletteColor>(), "color", c);

    static RelatedColor Entry(CUIElementType t, Color c) => Host.Set(Host.Set(new RelatedColor(), "type", t), "paletteColor", Pal(c));

    static ColorsPack Pack(ColorsPack ancestor, params RelatedColor[] own) => Host.Set(Host.Set(ScriptableObject.CreateInstance<ColorsPack>(), "ancestor", ancestor), "colors", own);

    static ImageTransitor.ColorTintData Tint(Color on, Color off) => Host.Set(Host.Set(new ImageTransitor.ColorTintData(), "activeColor", Pal(on)), "inactiveColor", Pal(off));

    static ImageTransitor.ScaleData Scale(float on, float off) => Host.Set(Host.Set(new ImageTransitor.ScaleData(), "activeScale", Vector3.one * on), "inactiveScale", Vector3.one * off);

    /// <summary>
    /// Every transitor gets all three kinds of data whatever t says, so the tests can show that
    /// only the flagged kinds reach the image.
    /// </summary>
    static ImageTransitor Transitor(ImageTransition t, Color on, Color off, float sOn = 1f, float sOff = 1f)
    {
        var tr = new ImageTransitor { Transition = t };
        tr.SetColorTintTransition(Tint(on, off));
        tr.SetSpriteSwapTransition(new ImageTransitor.SpriteSwapData(On, Off));
        tr.SetScaleTransition(Scale(sOn, sOff));
        return tr;
    }

    static ActivableImage Activable(Image img, ImageTransitor t) => Host.Set(Host.Set(new ActivableImage(), "image", img), "transitor", t);

    [Fact]
    public void ColorizerPaintsDefaultPackWithItsAncestorsEntries()
    {
        Image bg = Host.Create<Image>(), fg = Host.Create<Image>();
        var text = Host.Create<Text>();
        RelatedGraphic G(CUIElementType t, Graphic g) => Host.Set(Host.Set(new RelatedGraphic(), "type", t), "graphic", g);
        // The ancestor supplies only Text (blue) and the pack itself only Background (red), so the
        // expected result needs both levels merged.
        var pack = Pack(Pack(null, Entry(CUIElementType.Text, B)), Entry(CUIElementType.Background, A));
        Host.Create<GraphicsColorizer>("c", "defaultColors", pack, "graphic",
            new[] { G(CUIElementType.Background, bg), G(CUIElementType.Text, text), G(CUIElementType.Foreground, fg) }).SetDefaultColors();
        // Foreground has no entry in either pack and is expected to stay white.
        Assert.Equal((A, B, Color.white), (bg.color, text.color, fg.color));
    }

    [Fact]
    public void PackOwnEntryOverridesAncestors()
    {
        // Background appears at both levels, but the merged list must hold it once, with the
        // pack's own red, beside the inherited blue Text, hence a length of 2.
        var colors = Pack(Pack(null, Entry(CUIElementType.Background, B), Entry(CUIElementType.Text, B)), Entry(CUIElementType.Background, A)).Colors;
        Assert.Equal(2, colors.Length);
        Assert.Equal(A, colors.Single(c => c.Type == CUIElementType.Background).Color);
        Assert.Equal(B, colors.Single(c => c.Type == CUIElementType.Text).Color);
    }

    [Fact]
    public void ActivableImageComponentAndDependenceTransitorDriveTheImage()
    {
        var img = Host.Create<Image>();
        var ai = Activable(img, Transitor(ImageTransition.ColorTint, A, B));
        var comp = Host.Add<ActivableImageComponent>(img.gameObject, "activableImage", ai);
        // This transitor carries only the Scale flag, so its red/blue tint never applies. After
        // SetState(true) the red still comes from the image's own tint and the scale 2 from this
        // one.
        comp.AddTransitor(Transitor(ImageTransition.Scale, A, B, 2f, 1f));
        comp.SetState(true);
        Assert.True(comp.CheckState(true));
        Assert.Equal((A, Vector3.one * 2f), (img.color, img.transform.localScale));
        var dep = new ImageDependenceTransitor { Transition = ImageTransition.ColorTint };
        dep.SetColorTintTransition(Tint(Color.green, B));
        // SetActivate applies the dependence transitor's own green, not the red stored in the
        // ActivableImage.
        dep.SetActivate(ai, true);
        Assert.Equal(Color.green, img.color);
        Assert.True(dep.CheckActivate(ai, true));
        var view = new ObserveImage { buttonImage = img, transformImage = img.transform };
        // With a step factor of 1 the view reaches the inactive blue in a single update.
        dep.UpdateViewState(ref view, false, 1f);
        Assert.Equal(B, img.color);
    }

    [Fact]
    public void SetStateAndCheckStateCoverTintSwapAndScale()
    {
        var img = Host.Create<Image>();
        img.sprite = Def;
        // With all three flags, SetState(false) must set blue, the Off sprite and scale 0.5
        // together, and CheckState fails if any one of them differs, as the scale reset shows.
        var tr = Transitor(ImageTransition.ColorTint | ImageTransition.SpriteSwap | ImageTransition.Scale, A, B, 2f, 0.5f);
        tr.SetState(img, false);
        Assert.Equal((B, Off, Vector3.one * 0.5f), (img.color, img.sprite, img.transform.localScale));
        Assert.True(tr.CheckState(img, false));
        Assert.False(tr.CheckState(img, true));
        img.transform.localScale = Vector3.one;
        Assert.False(tr.CheckState(img, false));
        tr.SetState(img, true);
        Assert.Equal((A, On, Vector3.one * 2f), (img.color, img.sprite, img.transform.localScale));
        // With SpriteSwap dropped, SetState puts back Def, the sprite the image held before any
        // swap. CheckState then also requires Def, so the On sprite fails it.
        tr.Transition = ImageTransition.ColorTint;
        tr.SetState(img, false);
        Assert.Equal((B, Def), (img.color, img.sprite));
        img.sprite = On;
        Assert.False(tr.CheckState(img, false));
        Assert.False(tr.CheckState(null, false));
    }

    [Fact]
    public void PlusTakesRightsDataOnlyForRightsFlags()
    {
        var left = Transitor(ImageTransition.ColorTint | ImageTransition.Scale, A, B, 3f, 3f);
        left.SetSpriteSwapTransition(new ImageTransitor.SpriteSwapData(Off, On));
        left.SetDefaultSprite(Def);
        // Right has no ColorTint flag, so left's red survives. Right's Scale and SpriteSwap
        // replace left's 3 and its Off/On pair, giving scale 2 and the On sprite, while the
        // default sprite is kept from left.
        var sum = left + Transitor(ImageTransition.Scale | ImageTransition.SpriteSwap, Color.green, Color.green, 2f, 2f);
        var img = Host.Create<Image>();
        sum.SetState(img, true);
        Assert.Equal(ImageTransition.ColorTint | ImageTransition.Scale | ImageTransition.SpriteSwap, sum.Transition);
        Assert.Equal((A, On, Vector3.one * 2f), (img.color, img.sprite, img.transform.localScale));
        Assert.Same(Def, sum.GetDefaultSprite());
    }

    [Fact]
    public void UpdateViewStateEasesAndStopsColourWithin0001()
    {
        var img = Host.Create<Image>();
        var dep = new ImageDependenceTransitor { Transition = ImageTransition.ColorTint | ImageTransition.Scale };
        dep.SetColorTintTransition(Tint(Color.black, Color.white));
        dep.SetScaleTransition(Scale(0f, 1f));
        var view = new ObserveImage { buttonImage = img, transformImage = img.transform };
        // Each call moves halfway: colour r goes from 1 to 0.5 toward black, and scale from 1 to
        // 0.5 toward 0.
        dep.UpdateViewState(ref view, true, 0.5f);
        Assert.Equal((0.5f, 0.5f), (img.color.r, img.transform.localScale.x));
        for (int i = 0; i < 19; i++)
        {
            dep.UpdateViewState(ref view, true, 0.5f);
        }
        // After 20 halvings the scale is 2^-20, but the colour stopped at 2^-10 ≈ 0.000977, the
        // first value within 0.001 of black. At 2^-9 ≈ 0.00195 it was still moving.
        Assert.Equal(1f / 1024, img.color.r);
        Assert.Equal(1f / (1 << 20), img.transform.localScale.x);
    }

    [Fact]
    public void CustomizerGivesKeyObjectAndSetsUpItsImage()
    {
        var img = Host.Create<Image>();
        var comp = Host.Add<ActivableImageComponent>(img.gameObject, "activableImage", Activable(img, new ImageTransitor()));
        // The customizer gets key "play", the component and activeByDefault true. Setup is
        // expected to apply the given transitor and, because of that flag, leave the image active
        // in red.
        IUICustomizer customizer = Host.Add<ActivableImageCustomizer>(img.gameObject, "customizationKey", "play", "activableImage", comp, "activeByDefault", true);
        var dep = new ImageDependenceTransitor { Transition = ImageTransition.ColorTint };
        dep.SetColorTintTransition(Tint(A, B));
        customizer.Setup(dep);
        Assert.Equal(("play", img.gameObject), (customizer.GetCustomizationKey(), customizer.GetGameObject()));
        Assert.Equal(A, img.color);
        Assert.True(comp.CheckState(true));
    }
}
