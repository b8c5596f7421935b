/*
 * Destroys its GameObject once accumulated frame time reaches timeBeforeDestroy seconds.
 */
using UnityEngine;

public class DestroyInTime : MonoBehaviour
{
    [SerializeField] private float timeBeforeDestroy = 1;
    private float timer;

	void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= timeBeforeDestroy)
        {
            Destroy(this.gameObject);
        }

    }
}
