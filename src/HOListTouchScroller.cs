/*
 * Scrolls m_scrolled horizontally by touch, clamping its local x between m_minimum and m_maximum.
 * A press received as OnInputDown starts a drag and registers this object with HybridInput, so
 * InputDrag and InputUp come here. Each drag event shifts the content by the x change since the
 * previous event. On release, the last per-event change becomes a velocity that Update keeps
 * applying and shrinks by 10% each frame. ScrollToShow instead eases to a target over a third of a
 * second.
 */
using UnityEngine;
using StateMachine = System.Collections.IEnumerator;

public class HOListTouchScroller : MonoBehaviour, IInputInterloper
{
    #region Editor Settings
    
    [SerializeField] private Transform m_scrolled;
    [SerializeField] private float m_moveThreshold;
    [SerializeField] private float m_minimum;
    [SerializeField] private float m_maximum;
    
    #endregion
    
    #region Private attributes

    private Vector2 m_lastInputPosition;
    private Vector2 m_startInputPosition;
    
    private bool m_movedDuringDrag;
    private bool m_dragging;

    /// <summary>
    /// Distance applied per frame while not dragging; for example, 10 gives moves of 10, 9, 8.1 and
    /// so on.
    /// </summary>
    private float m_velocity;
    
    #endregion
    
    #region MonoBehaviour
    
    private void Update()
    {
        if (!m_dragging)
        {
            MoveBy(m_velocity);
            m_velocity *= 0.9f;
        }
    }
    
    #endregion
    
    #region Events

    /// <summary>
    /// Ends the drag, unregisters and restores the default layer; it returns true only if the drag
    /// strayed farther than m_moveThreshold from its start.
    /// </summary>
    bool IInputInterloper.InputUp(Vector2 inputPosition, GameObject hitObject)
    {
        m_dragging = false;
        m_velocity = inputPosition.x - m_lastInputPosition.x;
        
        HybridInput.RegisterInterloper(null);
        
        gameObject.layer = Layer.kDefault;
        
        return m_movedDuringDrag;
    }
    
    bool IInputInterloper.InputDown(Vector2 inputPosition, GameObject hitObject)
    {
        return true;
    }

    bool IInputInterloper.InputDrag(Vector2 inputPosition, GameObject hitObject)
    {
        // Moves by the x change since the previous event; y is ignored.
        MoveBy(inputPosition.x - m_lastInputPosition.x);
            
        if ((m_startInputPosition - inputPosition).magnitude > m_moveThreshold)
        {
            m_movedDuringDrag = true;                
        }
                        
        m_lastInputPosition = inputPosition;
            
        return true;
    }
    
    /// <summary>
    /// The x is negated, so the content shifts by minus the given x; MoveTo clamps the result to
    /// the scroll range.
    /// </summary>
    public Coroutine ScrollToShow(Vector3 localPosition)
    {
        return StartCoroutine(MoveTo(-localPosition.x));
    }

    #endregion
    
    #region Private
    
    // Just delegating from inside unity to provide weapon-grade encapsulation
    private void OnInputDown()
    {
        m_dragging = true;
        
        // Kept on the ignore-raycast layer while dragging; InputUp puts it back.
        gameObject.layer = Layer.kIgnoreRaycast;
        m_movedDuringDrag = false;
        HybridInput.RegisterInterloper(this);

        m_startInputPosition = HybridInput.LastInputPosition;
        // Both points start at the press position, so the first drag event moves only by the
        // distance travelled since the press.
        m_lastInputPosition = HybridInput.LastInputPosition;
    }
    
    private void MoveBy(float distance)
    {
        Vector3 lpos = m_scrolled.localPosition;

        lpos.x += distance;
        lpos.x = Mathf.Clamp(lpos.x, m_minimum, m_maximum);
        
        m_scrolled.localPosition = lpos;
    }
    
    private StateMachine MoveTo(float xpos)
    {
        float duration = 0.33f;
        xpos = Mathf.Clamp(xpos, m_minimum, m_maximum);
        
        Vector3 initial = m_scrolled.localPosition;
        Vector3 target = new Vector3(xpos, initial.y, initial.z);
        
        float elapsed = 0.0f;

        while (elapsed < duration)
        {
            // Inside the loop elapsed/duration stays below 1, so the assignment after the loop is
            // what lands exactly on the target.
            m_scrolled.localPosition = Vector3.Lerp(initial, target, Mathfx.Sinerp(0f, 1f, elapsed / duration));
            // A drag during the animation competes with it.
            yield return 1;
            elapsed += Time.deltaTime;
        }
        m_scrolled.localPosition = target;

        yield break;
    }

    #endregion
}
