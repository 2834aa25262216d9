/*
 * Keeps one BackgroundMusic AudioSource alive across scene loads, destroying a newly loaded
 * duplicate at once.
 */
using UnityEngine;
using System.Linq;

public class BackgroundMusic : MonoBehaviour {
    // Use this for initialization
    void Awake () {
        var objs = FindObjectsOfType<AudioSource>().Where(o => o.name == "BackgroundMusic");

        // The count includes this object, so more than one means an earlier copy survived.
        if (objs.Count() > 1)
            DestroyImmediate(gameObject);
        else
            DontDestroyOnLoad(gameObject);
    }
}
