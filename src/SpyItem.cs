/*
 * UI entry that shows a Character's sprite in its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpyItem : MonoBehaviour
{
    [SerializeField] private Image sprite;

    public void Init(Character character)
    {
        this.sprite.sprite = character.Sprite;
    }
}
