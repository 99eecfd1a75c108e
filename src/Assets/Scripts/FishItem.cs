using UnityEngine;

public class FishItem : MonoBehaviour
{

    public float destroyTimer = 10f;
    // Update is called once per frame
    void Update()
    {
        if(destroyTimer <= 0)
        {
            Destroy(gameObject);
        }

        // The countdown stops while time scale is zero.
        if (Time.timeScale > 0f)
            destroyTimer -= Time.deltaTime;

    }
}
