/*
 * Animates a warning Text: ControlText builds a DOTween sequence that slides the object up 200
 * units while fading the text in and out, then moves it back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour
{
    public Text warningText;
    private Color color;
    void Start()
    {
        warningText = GetComponent<Text>();
        color = GetComponent<Text>().color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 控制提示文本的滑动及淡入淡出
    /// </summary>
    public void ControlText()
    {
        Sequence sequence = DOTween.Sequence();
        //提示文本向上滑动
        sequence.Append(transform.DOLocalMoveY( 200f, 2f));
        //0秒开始文本淡入淡出
        sequence.Insert(0, warningText.DOFade(1, 1f));
        // The fade-out starts at 1s, when the fade-in ends, so the text is gone at 2s, the same
        // moment the slide finishes.
        sequence.Insert(1, warningText.DOFade(0, 1f));
        //滑动和淡入淡出动画一起完成后，将其归原位
        sequence.Insert(2f,transform.DOLocalMoveY(0,0));
    }
}
