/*
 * Spawns copies of bot inside a square of half-width radius around itself, each with a random
 * whole-degree yaw. It spawns once in Start or, when makeNewBots is set, every botTimeDelay
 * seconds. Each attempt is skipped unless the GameController's CanMakeBot allows it.
 */
using UnityEngine;

public class BotAdder : MonoBehaviour {

    public float radius;
    public float botTimeDelay;
    public GameObject bot;
    public bool makeNewBots;
    private float _t;
    private GameController gm;
	void Start () {
        gm = GameObject.Find("GameController").GetComponent<GameController>();
        if (makeNewBots)
        {
            // In repeating mode, the first spawn waits one full delay.
            _t = botTimeDelay;
        }
        else
        {
            MakeBot();
        }
	}

	void Update () {

        if (makeNewBots)
        {
            _t -= Time.deltaTime;

            if (_t <= 0)
            {
                _t = botTimeDelay;
                MakeBot();
            }
        }
	
	}

    void MakeBot()
    {
        if (gm.CanMakeBot())
        {
            // The offset has no height, so bots appear at the spawner's own height.
            var r = new Vector3(Random.Range(-radius, radius), 0f, Random.Range(-radius, radius));
            Instantiate(bot, transform.position + r, Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f)));
        }
    }
}
