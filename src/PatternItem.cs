/*
 * UI entry that shows one Pattern's sprite in its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatternItem : MonoBehaviour
{
    [SerializeField] private Image icon;

    public void Init(Pattern pattern)
    {
        icon.sprite = pattern.Sprite;
    }
}
