/*
 * Swaps every ordinary space in a Text for U+00A0, so wrapping does not break lines at spaces. It
 * runs from the Text's dirty-vertices callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 空格替换成不换行空格
/// </summary>
[RequireComponent(typeof(Text))]
public class NonBreakingSpaceTextComponent : MonoBehaviour
{
    private static readonly string nonBreakingSpace="\u00A0";
    private Text text;
    void Awake()
    {
        text = this.GetComponent<Text>();
        //方法任意空格替换不换行空格会很慢，只有text需要显示的时候触发事件
        text.RegisterDirtyVerticesCallback(this.OnTextChange);
    }

    public void OnTextChange()
    {
        if (text.text.Contains(" "))
        {
            // After the swap no ordinary spaces remain, so the next callback's Contains check
            // skips reassigning.
            text.text = text.text.Replace(" ", nonBreakingSpace);
        }
    }
}
