/*
 * Scrolls a label that is wider than its clipping panel back and forth with a TweenPosition.
 * SetText resets the label to the origin, and only when the text overflows does it set the tween's
 * range and duration and play it forward. Each finish flips m_nDirection and plays the tween the
 * other way, so the label ping-pongs until the next SetText.
 */
using UnityEngine;

public class ScrollText : MonoBehaviour
{
    public float UnitDuration { set { m_fTimeSet = value; } }
    public float Delay { set { m_fDelay = value; } }

    private UILabel m_labText;
    private UIPanel m_panel;
    private TweenPosition m_tweenPos;

    private float m_fTimeSet = 5;
    private float m_fDelay = 2;
    private int m_nDirection = -1;

    private bool m_bInit = false;
    private void Init()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_panel = transform.GetComponentInChildren<UIPanel>();
        m_labText = transform.GetComponentInChildren<UILabel>();
        m_tweenPos = transform.GetComponentInChildren<TweenPosition>();
        m_tweenPos.enabled = false;
        // OnFinished is registered once here, so the direction flip runs after every forward or
        // reverse play.
        m_tweenPos.AddOnFinished(new EventDelegate(OnFinished));
    }

    /// <summary>
    /// Returns the label to the origin with direction -1 and the tween rewound, so SetTween always
    /// builds its range from a known state.
    /// </summary>
    private void Reset()
    {
        m_tweenPos.enabled = false;
        m_labText.transform.localPosition = Vector3.zero;
        m_nDirection = -1;
        m_tweenPos.tweenFactor = 0;
    }

    public void SetText(string strContent)
    {
        Init();

        Reset();
        m_labText.text = strContent;
        if (m_labText.width > m_panel.width)
        {
            SetTween();
            BeginTween();
        }
    }

    void SetTween()
    {
        // Scroll distance is the overflow plus both soft edges, and the duration scales with it:
        // label 500, panel 300, softness 10 gives 220 units over 5 × 220 / 300 ≈ 3.67 s.
        float fLength = m_labText.width - m_panel.width + m_panel.clipSoftness.x * 2;
        Vector3 StartPosition = Vector3.zero;
        Vector3 EndPosition = Vector3.zero;
        EndPosition.x = StartPosition.x + m_nDirection * fLength;

        m_tweenPos.duration = m_fTimeSet * (fLength / m_panel.width);
        m_tweenPos.delay = m_fDelay;
        m_tweenPos.from = StartPosition;
        m_tweenPos.to = EndPosition;
    }

    void BeginTween()
    {
        if (m_nDirection == -1)
        {
            m_tweenPos.PlayForward();
        }
        else
        {
            m_tweenPos.PlayReverse();
        }
    }

    void OnFinished()
    {
        m_nDirection = m_nDirection == -1 ? 1 : -1;
        BeginTween();
    }
}
