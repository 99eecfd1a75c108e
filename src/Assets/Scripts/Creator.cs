/*
 * Placement ghost for building pieces. Awake hides it and the BTNCREATOR button. Update snaps it
 * to the target's position on a grid and to the player's yaw in 45-degree steps, then sizes it for
 * the piece chosen by objtype. CreateObj moves obj to the ghost's spot with the same snapped yaw,
 * consumes the matching building item from the GameController, hides the ghost and the button, and
 * resets objtype to -1.
 */
using UnityEngine;

public class Creator : MonoBehaviour {
    public int objtype;
    public GameObject obj;
    public Transform plrtr;
    public Transform target;
    /// <summary>
    /// Grid spacing for position snapping; each piece type sets it to 0.544 or 0.272.
    /// </summary>
    float gridStep;
    float rotationStep;

    void Awake () {

        transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("BTNCREATOR").transform.localScale = new Vector3(0f, 0f, 0f);
        gridStep = 0.475f;
        rotationStep = 45f;
    }

    void Update()
    {
        // Rounds yaw to the nearest 45 degrees: a player yaw of 100 gives 100/45 = 2.22, rounded
        // to 2, which is 90.
        transform.rotation = Quaternion.Euler(0f, Mathf.Round(plrtr.rotation.eulerAngles.y / rotationStep) * rotationStep, 0f);
        // Each axis snaps to the nearest multiple of gridStep: x = 1.0 with a step of 0.544 gives
        // 1.84, rounded to 2, so 1.088.
        transform.position = new Vector3(Mathf.Round(target.position.x / gridStep) * gridStep, Mathf.Round(target.position.y / gridStep) * gridStep, Mathf.Round(target.position.z / gridStep) * gridStep);

        // Types 0 to 10 each get their own ghost scale and grid step; type -1 shrinks the ghost to
        // nothing, which hides it between placements.
        if (objtype == 0) {
            transform.localScale = new Vector3(2.72f, 2.72f, 2.72f);
            gridStep = 0.544f;
        } else if (objtype == 1) {
            transform.localScale = new Vector3(2.72f, 2.72f, 0.272f);
            gridStep = 0.544f;
        } else if (objtype == 2) {
            transform.localScale = new Vector3(2.72f, 2.72f, 0.272f);
            gridStep = 0.544f;
        } else if (objtype == 3) {
            transform.localScale = new Vector3(2.72f, 2.72f, 0.272f);
            gridStep = 0.544f;
        }else if (objtype == 4) {
            transform.localScale = new Vector3(0.5f, 2.6f, 2.7f);
            gridStep = 0.544f;
        } else if (objtype == 5) {
            transform.localScale = new Vector3(0.9f, 1.1f, 1.4f);
            gridStep = 0.272f;
		}else if (objtype == 6) {
			transform.localScale = new Vector3(1f, 1.2f, 1f);
			gridStep = 0.272f;
		}else if (objtype == 7) {
			transform.localScale = new Vector3(0.75f, 1.2f, 0.75f);
			gridStep = 0.272f;
		}else if (objtype == 8) {
			transform.localScale = new Vector3(1.5f, 0.7f, 2.2f);
			gridStep = 0.272f;
		} else if (objtype == 9) {
			transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			gridStep = 0.272f;
		}else if (objtype == 10) {
			transform.localScale = new Vector3(2.72f, 0.272f, 2.72f);
			// Roof pieces are shown one unit above the snapped point.
			transform.position += new Vector3(0f,1f,0f);
			gridStep = 0.272f;
		}else if (objtype == -1) {
            transform.localScale = new Vector3(0f, 0f, 0f);
            gridStep = 0.272f;
        }

    }

    public void CreateObj() {

        // Every piece gets the snapped yaw plus 90 degrees and an x tilt of 270; stairs later
        // replace this with an untilted rotation.
        obj.transform.rotation = Quaternion.Euler(270f, Mathf.Round(plrtr.rotation.eulerAngles.y / rotationStep) * rotationStep+90f, 0f);

        obj.transform.position = transform.position;
        
        // Hides the ghost right after placement.
        transform.localScale = new Vector3(0f, 0f, 0f);
        if (objtype == 0) {
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BFloor);
        } else if (objtype == 1) {
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BWall);
        } else if (objtype == 2) {
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BWallWW);
        } else if (objtype == 3) {
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BWallWD);
        } else if (objtype == 4) {
            // Stairs are lifted 0.2 units above the ghost position.
            obj.transform.position += new Vector3(0f, 0.2f, 0f);

            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BStair);
            obj.transform.rotation = Quaternion.Euler(0f, Mathf.Round(plrtr.rotation.eulerAngles.y / rotationStep) * rotationStep + 90f, 0f);
        } else if (objtype == 5) {
            // Tables are lifted by 0.5 units, or by 1 unit for type 6.
            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.5f, obj.transform.position.z);
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BTable);

        }
        else if (objtype == 6) {
            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 1f, obj.transform.position.z);
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BTableM);

        }
        else if (objtype == 7) {
            obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + 0.5f, obj.transform.position.z);
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BTableS);
        }
        else if (objtype == 8) {
            GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BBed);

        }
		else if (objtype == 9) {
			GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BBox);

		}
		else if (objtype == 10) {
			GameObject.Find("GameController").GetComponent<GameController>().ConsumeItem(ItemType.BRoof);
		}
        GameObject.Find("BTNCREATOR").transform.localScale = new Vector3(0f, 0f, 0f);
        // With -1, Update keeps the ghost hidden until a caller picks a new piece.
        objtype = -1;
    }
}
