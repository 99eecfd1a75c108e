/*
 * Makes the pickup bob up and down, and on contact with the Player it plays a sound, shows the
 * map, stores the collected part in PlayerPrefs and removes itself.
 */
using UnityEngine;

public class PartOfMap : MonoBehaviour
{
    public int iPart;
    public GameObject mapa;
    public GameObject partmapa;
    public AudioSource coin;

    float t;
    float vy;

    void Awake()
    {
        vy = transform.position.y;
    }
    void Update()
    {
        t += Time.deltaTime;
        // The bob is a sine wave around the starting height from Awake, ±0.15 units at 7 radians
        // per second.
        transform.position = new Vector3(transform.position.x, vy + Mathf.Sin(t * 7f) * 0.15f, transform.position.z);
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            coin.Play();
            mapa.SetActive(true);
            // Stores a key made from "Mapa" plus the part number, such as "Mapa2", set to 1.
            PlayerPrefs.SetInt("Mapa" + iPart.ToString(), 1);
            partmapa.SetActive(false);
            Destroy(gameObject);
        }
    }
}
