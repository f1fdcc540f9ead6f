/*
 * Editor helper that runs entirely from OnDrawGizmos, so it acts whenever the editor draws gizmos.
 * It has three independent Inspector toggles. One draws a cube for each child of an object tagged
 * "Triggers". One wipes all PlayerPrefs once. The third either draws a guide line along a chosen
 * axis or snaps the object onto the first collider hit along that axis.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiScript : MonoBehaviour {
	
	[System.Serializable]
	public class reclinefloor{
		/// <summary>
		/// X, Y and Z are the positive world axes, and the r-prefixed values are the negative ones.
		/// </summary>
		public enum Direction{X=0,Y,Z,rX, rY, rZ};
		public Direction direction;
		/// <summary>
		/// Maximum ray length used when snapping.
		/// </summary>
		public int Distance = 200;
		[HideInInspector]
		public Vector3 fwd = new Vector3 (0, 0, 0);
		public bool DrawGizmo;
		public bool isStart;
		public Ray ray;
	}
	public reclinefloor reclineFloor;
	[System.Serializable]
	public class Prefs{
		public bool DeletePrefs;
	}
	public Prefs playerPrefs;


	//OnDrawGizmos
	[System.Serializable]
	public class BrakeZones{
		public bool Show;
		public Color GizmoColor;
	}
	public BrakeZones brakeZones;

	void OnDrawGizmos()
	{
		if (brakeZones.Show) {
			if (this.gameObject.tag == "Triggers") {
				foreach (Transform child in this.gameObject.transform) {
					Gizmos.color = brakeZones.GizmoColor;
					Gizmos.DrawCube (child.transform.position, child.transform.localScale);
				}
			} else {
				// Show is switched off on objects that are not tagged "Triggers", so the toggle
				// stays on only where it draws something.
				brakeZones.Show = false;
			}
		}

		//deleting prefs
		if (playerPrefs.DeletePrefs) {
			// Deletes every saved key for the game, including progress and money. The flag is then
			// cleared so the wipe happens once per tick of the checkbox.
			PlayerPrefs.DeleteAll ();
			Debug.Log ("Deleted All Prefs.");
			playerPrefs.DeletePrefs = false;
		}

		//RaycastDraw 
		if (reclineFloor.DrawGizmo && reclineFloor.isStart == false) {
			if (reclineFloor.direction == reclinefloor.Direction.X) {
				// Only the chosen coordinate is replaced by ±200, and the others keep the object's
				// own values. The line therefore runs to world coordinate 200 along that axis, not
				// 200 units from the object: an object at (10,2,5) with X draws to (200,2,5).
				reclineFloor.fwd = new Vector3(200,this.transform.position.y, this.transform.position.z);
			}

			if (reclineFloor.direction == reclinefloor.Direction.Y) {
				reclineFloor.fwd = new Vector3(this.transform.position.x,200, this.transform.position.z);
			}

			if (reclineFloor.direction == reclinefloor.Direction.Z) {
				reclineFloor.fwd = new Vector3(this.transform.position.x,this.transform.position.y, 200);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rX) {
				reclineFloor.fwd = new Vector3(-200,this.transform.position.y, this.transform.position.z);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rY) {
				reclineFloor.fwd = new Vector3(this.transform.position.x,-200, this.transform.position.z);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rZ) {
				reclineFloor.fwd = new Vector3(this.transform.position.x,this.transform.position.y, -200);
			}

			Gizmos.color = Color.green;
			Gizmos.DrawLine (this.transform.position, reclineFloor.fwd);
		}

		// Snapping runs only when isStart is on and DrawGizmo is off. If both are on, neither
		// branch runs.
		if (reclineFloor.isStart && reclineFloor.DrawGizmo == false) {
			if (reclineFloor.direction == reclinefloor.Direction.X) {
				reclineFloor.ray.direction = new Vector3 (1, 0, 0);
			}

			if (reclineFloor.direction == reclinefloor.Direction.Y) {
				reclineFloor.ray.direction = new Vector3 (0, 1, 0);
			}

			if (reclineFloor.direction == reclinefloor.Direction.Z) {
				reclineFloor.ray.direction = new Vector3 (0, 0, 1);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rX) {
				reclineFloor.ray.direction = new Vector3 (-1, 0, 0);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rY) {
				reclineFloor.ray.direction = new Vector3 (0, -1, 0);
			}

			if (reclineFloor.direction == reclinefloor.Direction.rZ) {
				reclineFloor.ray.direction = new Vector3 (0, 0, -1);
			}
			reclineFloor.ray.origin = this.transform.position;
			RaycastHit hit;
			if (Physics.Raycast (reclineFloor.ray, out hit, reclineFloor.Distance)) {
				// On a hit, the object moves to the hit point and is lifted 0.1 on world y, and
				// isStart is cleared so it snaps only once. On a miss, isStart stays on and the
				// snap is tried again on every redraw.
				this.transform.position = hit.point;
				Vector3 YukariCek = this.transform.position;
				YukariCek.y += 0.1f;
				this.transform.position = YukariCek;
				reclineFloor.isStart = false;
			}
		}
	}
}
