using UnityEngine;

public class PathRandom : MonoBehaviour
{   
    public SpriteRenderer sprite;
    public Sprite[] mSprite;

    // Start is called before the first frame update
    void Start()
    {
        // The integer Range excludes Length, so any index is valid, but an empty array throws.
        sprite.sprite = mSprite[Random.Range(0,mSprite.Length)];
    }

   
}
