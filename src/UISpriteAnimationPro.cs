/// <summary>
/// UISpriteAnimation whose frames can also run back and forth: with Yoyo set, the animation turns
/// at its last frame and runs back to the first.
/// </summary>
public class UISpriteAnimationPro : UISpriteAnimation
{
    public bool Yoyo
    {
        get { return mBackToStart; }
        set { mBackToStart = value; }
    }
}
