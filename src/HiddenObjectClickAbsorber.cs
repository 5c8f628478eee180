/*
 * Turns rapid clicking into heat: each press adds m_heatPerClick, and Update drains m_heatLossRate
 * per second down to zero. When heat exceeds m_blockHeat, the object moves -1000 along its local
 * z, plays a miss sound and particle burst, and for m_blockLength seconds ignores presses and
 * replaces the system cursor with a sprite.
 */
using UnityEngine;

[AddComponentMenu("Activity/Hidden Object Scene/Click Absorber")]
public class HiddenObjectClickAbsorber : MonoBehaviour
{	
	public AudioClip m_clip;
    public ParticleEmitter emitter;
    public Sprite clickypantsCursor;
    
    public float m_heatPerClick = 0.5f;
    public float m_heatLossRate = 0.3f;
    public float m_blockHeat = 1.0f;
    public float m_blockLength = 4.0f;
    
	protected float m_currentHeat;
	protected bool m_blocking = false;
    
    protected float m_startedBlocking = float.MinValue;
    
    public void OnInputDown(Vector2 position)
    {
        if (!m_blocking)
        {
            m_currentHeat += m_heatPerClick;

            // With the defaults, two instant clicks give 1.0, which is not above 1.0; a third
            // gives 1.5 and starts blocking.
            if (m_currentHeat > m_blockHeat)
            {
                m_blocking = true;
                m_startedBlocking = Time.time;
                transform.Translate(0, 0, -1000);
                MissEffect(position);
            }
        }
        else
        {

        }
    }
    
    protected void MissEffect(Vector2 position)
    {
        if (m_clip != null)
        {
            AudioManager.PlaySFX (m_clip, true);
        }
        
        // Particles appear at the click's x and y, pulled to z -1000.
        Vector3 position3D = position;
        position3D.z = -1000f;
        emitter.transform.position = position3D;
        
        emitter.Emit();
    }
    
    protected void Update()
    {
        if (m_blocking)
        {
            clickypantsCursor.renderer.enabled = true;
            Screen.showCursor = false;

            // After the block time, heat resets and the z shift is undone.
            if (Time.time > m_startedBlocking + m_blockLength)
            {
                m_currentHeat = 0.0f;
                m_blocking = false;
                transform.Translate(0, 0, 1000);
            }
        }
        else
        {
            Screen.showCursor = true;
            clickypantsCursor.renderer.enabled = false;

            m_currentHeat = Mathf.Max(m_currentHeat - m_heatLossRate * Time.deltaTime, 0);
        }
    }

    protected void OnDisable()
    {
        if (m_blocking)
        {
            Screen.showCursor = true;
        }
    }
}
