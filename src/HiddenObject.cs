/*
 * Holds a hidden object's name and index, and on a press hands itself to
 * HiddenObjectScene.GetObject.
 */
using UnityEngine;

[AddComponentMenu("Activity/Hidden Object Scene/Hidden Object")]
[RequireComponent(typeof(Sprite), typeof(Animation))]
public class HiddenObject : MonoBehaviour
{
    public string m_name;

    public string PrettyName
    {
        get { return m_name; }
    }
    
    public int ChosenIndex
    {
        get;
        set;
    }
    
    public void OnInputDown(Vector2 position)
    {
        HiddenObjectScene.GetObject(this);
    }
}
