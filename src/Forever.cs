/*
 * Keeps one instance alive across scene loads and moves it to the active camera's position every
 * frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class Forever : MonoBehaviour
{
    public static Forever instance;
    void Awake()
    {

        // A copy arriving with a later scene finds the stored instance and destroys itself, so
        // only the first survives.
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }

    }
    void Start()
    {

    }
    void Update()
    {
        // Build indices 0 and 1 follow the MainCamera tag; later scenes need an object tagged
        // testCamera.
        if (Application.loadedLevel <= 1)
        {
            transform.position = GameObject.FindWithTag("MainCamera").transform.position;
        }
        else
        {
            transform.position = GameObject.FindWithTag("testCamera").transform.position;
        }

    }

}
