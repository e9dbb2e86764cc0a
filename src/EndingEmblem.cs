/*
 * Sets this UI Image to a random skull sprite when opened, or to the empty skull otherwise, once
 * at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EndingEmblem : MonoBehaviour {
    public bool opened;
    public Sprite emptySkullImage;
    public List<Sprite> skullImages = new List<Sprite>();

	// Use this for initialization
	void Start ()
    {
        Sprite img = null;
        if (opened)
        {
            // The upper bound is exclusive, so any index from 0 to Count-1 can be picked. An
            // opened emblem needs at least one sprite in skullImages.
            img = skullImages[UnityEngine.Random.Range(0, skullImages.Count)];
        }
        else
        {
            img = emptySkullImage;
        }

        GetComponent<Image>().sprite = img;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
