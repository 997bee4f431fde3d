// Stand-in for the NGUI library, written for this project (not NGUI's code). Nothing is drawn: widgets
// keep what is set on them (text, sprite, texture, colour, alpha, depth, size) for the program to read.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100, mHeight = 100, mDepth;
    [SerializeField] protected Pivot mPivot = Pivot.Center;

    public Color color { get => mColor; set => mColor = value; }
    public override float alpha { get => mColor.a; set => mColor.a = value; }
    public int depth { get => mDepth; set => mDepth = value; }
    public int width { get => mWidth; set => mWidth = Mathf.Max(2, value); }
    public int height { get => mHeight; set => mHeight = Mathf.Max(2, value); }
    public Pivot pivot { get => mPivot; set => mPivot = value; }
    public Vector2 localSize => new Vector2(mWidth, mHeight);
    public void SetDimensions(int w, int h) { width = w; height = h; }
    /// <summary>
    /// Does nothing here; in NGUI it snaps the widget to whole pixels and, for sprites, textures
    /// and labels, resizes it to fit its content, so width and height stay as they were set.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected Flip mFlip = Flip.Nothing;

    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
    public Flip flip { get => mFlip; set => mFlip = value; }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;
    public string spriteName { get => mSpriteName; set => mSpriteName = value; }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get => mTexture; set => mTexture = value; }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

    public string text { get => mText; set => mText = value ?? ""; }
    public int fontSize { get => mFontSize; set => mFontSize = value; }
    public Overflow overflowMethod { get => mOverflow; set => mOverflow = value; }
    public bool supportEncoding { get; set; } = true;
    public bool applyGradient { get; set; }
    public Vector2 printedSize
    {
        get
        {
            var lines = NGUIText.StripSymbols(mText).Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Mathf.Max(longest, l.Length);
            // Width is the longest line's character count times fontSize, and height is the line
            // count times fontSize: "ab\nabcd" at size 16 gives 64 by 32. NGUI measures the font's
            // glyphs instead.
            return new Vector2(longest * mFontSize, lines.Length * mFontSize);
        }
    }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipSoftness { get; set; }
    public float width => baseClipRegion.z;
    public float height => baseClipRegion.w;
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return "";
        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '[')
            {
                int end = text.IndexOf(']', i);
                if (end > i && end - i <= 9) { i = end; continue; }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }
}
