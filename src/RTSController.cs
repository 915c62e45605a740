/*
 * Moves an edge-scrolling controller across the map while the mouse rests near a screen border,
 * steering by the main camera's yaw. Awake builds the slow and fast border rects once from the
 * screen size. Update tests the mouse against those rects and skips any move whose direction has a
 * movementBoundaryLayer collider within 1 unit. It can then set the height from terrain below.
 * OnGUI draws the same rects when viewBorder is set.
 */
using UnityEngine;

public class RTSController : MonoBehaviour {
	
	public LayerMask movementBoundaryLayer;
	public bool followTerrain = true;
	public LayerMask terrainLayer;
	public float controllerHeight = 1;
	public bool viewBorder = true;
	public int slowControllerBorder = 30;
	public int fastControllerBorder = 10;
	public float slowMoveSpeed = 5;
	public float fastMoveSpeed = 15;

	private Rect slowrectLeft;
	private Rect slowrectRight;
	private Rect slowrectTop;
	private Rect slowrectBottom;

	private Rect fastrectLeft;
	private Rect fastrectRight;
	private Rect fastrectTop;
	private Rect fastrectBottom;
	
	private Transform camObject;
	
	void Awake () {
		//initialize each rect for screen borders, scroll "left, right, forward, backwards"
		slowrectLeft = new Rect(0,0, slowControllerBorder, Screen.height);
		slowrectRight = new Rect(Screen.width - slowControllerBorder,0, slowControllerBorder, Screen.height);
		// Rects use GUI coordinates with y down, but Input.mousePosition has y up. So this "top"
		// rect catches the mouse at the bottom of the screen, which is why it moves backward and
		// the bottom rect moves forward.
		slowrectTop = new Rect(0,0, Screen.width, slowControllerBorder);
		slowrectBottom = new Rect(0,Screen.height - slowControllerBorder, Screen.width, slowControllerBorder);
		
		fastrectLeft = new Rect(0,0, fastControllerBorder, Screen.height);
		fastrectRight = new Rect(Screen.width - fastControllerBorder,0, fastControllerBorder, Screen.height);
		fastrectTop = new Rect(0,0, Screen.width, fastControllerBorder);
		fastrectBottom = new Rect(0,Screen.height - fastControllerBorder, Screen.width, fastControllerBorder);
		camObject = Camera.main.transform;
	}
	
	void Update () {
		//align controller forward direction with current camera yaw
		RaycastHit hit;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, camObject.transform.eulerAngles.y, transform.eulerAngles.z);
		
		// Through else-if, left wins over right and top over bottom, yet a sideways and a depth
		// move can combine into a diagonal. Translate works in local space, so after the yaw
		// alignment these moves follow the camera's heading.
		if(slowrectLeft.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.right, 1, movementBoundaryLayer)) transform.Translate(-Time.deltaTime * slowMoveSpeed,0,0);
		else if(slowrectRight.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.right, 1, movementBoundaryLayer)) transform.Translate(Time.deltaTime * slowMoveSpeed,0,0);
		if(slowrectTop.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.forward, 1, movementBoundaryLayer)) transform.Translate(0,0,-Time.deltaTime * slowMoveSpeed);
		else if(slowrectBottom.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.forward, 1, movementBoundaryLayer)) transform.Translate(0,0,Time.deltaTime * slowMoveSpeed);
		
		// Fast rects lie inside the slow ones when fastControllerBorder is smaller, and there both
		// blocks move the controller. With the default 10 and 30 pixels, the outer 10 pixels move
		// at 5 + 15 = 20 units per second.
		if(fastrectLeft.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.right, 1, movementBoundaryLayer)) transform.Translate(-Time.deltaTime * fastMoveSpeed,0,0);
		else if(fastrectRight.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.right, 1, movementBoundaryLayer)) transform.Translate(Time.deltaTime * fastMoveSpeed,0,0);
		if(fastrectTop.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.forward, 1, movementBoundaryLayer)) transform.Translate(0,0,-Time.deltaTime * fastMoveSpeed);
		else if(fastrectBottom.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.forward, 1, movementBoundaryLayer)) transform.Translate(0,0,Time.deltaTime * fastMoveSpeed);
		
		if(followTerrain) {	//terrain VS height map
			// Terrain anywhere below is followed, down a cliff too; the controller then sits
			// controllerHeight above the hit.
			if(Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity, terrainLayer)){
				float newYPos = hit.point.y + controllerHeight;
				transform.position = new Vector3(transform.position.x,newYPos,transform.position.z);
			} else {
				// With no terrain below, as when it has gone under a slope, it climbs 5 units per
				// frame, regardless of frame time, until the ray hits again.
				float newYPos = transform.position.y + 5;
				transform.position = new Vector3(transform.position.x,newYPos,transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Because boxes are drawn in GUI coordinates, each label sits where the mouse triggers the
	/// move it names.
	/// </summary>
	void OnGUI () {
		if(viewBorder) {
			GUI.Box(slowrectLeft,"slow move left");
			GUI.Box(slowrectRight,"slow move right");
			GUI.Box(slowrectTop,"slow move forward");
			GUI.Box(slowrectBottom,"slow move backward");
			
			GUI.Box(fastrectLeft,"fast move left");
			GUI.Box(fastrectRight,"fast move right");
			GUI.Box(fastrectTop,"fast move forward");
			GUI.Box(fastrectBottom,"fast move backward");
		}
	}
}
