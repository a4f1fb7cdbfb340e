using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;


public class GameWorldScript : MonoBehaviour {

	private Transform[] myTile;
	private Vector3[] myTilePos;

	public Transform[] tileTypes;
	private int tileTypeSel;

	public float TILE_SIZE;
	private float halfTile;

	private Vector3 currentCenter;
	public int NUM_TILES;

	private Transform mainCamera;
	private bool inverted;

	public Transform NPCholder;
	public float MAX_OBJECTS, MIN_OBJECTS;
	public Transform[] NPC_TYPE;
	
	private Transform[][] myObjects;

	void Awake () {
		// Overrides any inspector value and needs scene objects named "NPCs" and "Main Camera".
		NPCholder = GameObject.Find ("NPCs").transform;
		mainCamera = GameObject.Find ("Main Camera").transform;
	}
	
	// Build the tiled Land
	void Start () {

		// Must be set before AddObjects runs, which reads it for tile bounds.
		halfTile = TILE_SIZE * 0.5f;

		currentCenter = Vector3.zero;

		// ArrangeTilesAroundCenter writes indices 0 to 8, so NUM_TILES must be at least 9.
		myTile = new Transform[NUM_TILES];
		myTilePos = new Vector3[NUM_TILES];

		ArrangeTilesAroundCenter();

		for (int i=0; i < myTile.Length; i++) {

		// Check for more than one Tile Object. If more than one, choose randomly

			if (tileTypes.Length > 1) {
				RandomTile();
			} else {
				tileTypeSel = 0;
			}

			myTile[i] = Instantiate(tileTypes[tileTypeSel], myTilePos[i], transform.rotation);
			myTile[i].parent = gameObject.transform;
			AddObjects (myTilePos[i], MAX_OBJECTS, MIN_OBJECTS);
		}
	}

	void Update () {

	// If player hits the mouse button, find what was hit
		
		if (Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)) {
			GameObject hit = CheckMouseHit();      // What Object was hit?

			// Only terrain tiles recentre the grid, and clicking the current centre does nothing.
			if (hit != null && hit.gameObject.tag == "terrain" && currentCenter != hit.gameObject.transform.position) {
				currentCenter = hit.gameObject.transform.position;
				ArrangeTilesAroundCenter();
				MoveTilesIntoPlace();
			}
		}

	// Is the Environment Invert Filter set?
    // Then toggle invert ON or OFF
	// If player taps the I key, init or reset Invert Colors to TRUE or FALSE

		if (Input.GetKeyUp(KeyCode.I) || Input.GetMouseButtonUp(2)) {
			if (!inverted) {
				// Requires a ColorCorrectionCurves component on the main camera.
				mainCamera.gameObject.GetComponent<ColorCorrectionCurves>().enabled = true;
				inverted = true;
			} else {
				mainCamera.gameObject.GetComponent<ColorCorrectionCurves>().enabled = false;
				inverted = false;
			}
		}

	// Exit Program
		
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
// Check the Mouse; find the hit GameObject
	
	GameObject CheckMouseHit () {

		RaycastHit2D hit;
		Vector2 rayPos = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);

		// A zero-length ray with no direction returns the collider under the cursor point.
		hit = Physics2D.Raycast(rayPos, Vector2.zero, 0f);
		
		if (hit)
			return hit.transform.gameObject;
		
		return null;

	}

// Pick which tile we're going to use
	
	void RandomTile () {
		tileTypeSel = Random.Range(0, tileTypes.Length);
	}
	
// Put the tiles in key positions to surround the player's position
	
	void ArrangeTilesAroundCenter () {

        // Index 4 must stay the centre; MoveTilesIntoPlace relies on that slot.
        myTilePos[0] = TileUpperLeft();
        myTilePos[1] = TileUpperCenter();
        myTilePos[2] = TileUpperRight();

        myTilePos[3] = TileCenterLeft();
        myTilePos[4] = currentCenter;
		myTilePos[5] = TileCenterRight();

        myTilePos[6] = TileBottomLeft();
        myTilePos[7] = TileBottomCenter();
        myTilePos[8] = TileBottomRight();
	}
	
// Move the tiles into place
	
	void MoveTilesIntoPlace () {
		for (int i=0; i < myTile.Length; i++) {
			myTile[i].transform.position = myTilePos[i];
            // The new centre was one of the eight neighbours, so its area already holds objects;
            // objects sit under NPCholder, not under tiles.
            if (i != 4) {
                AddObjects(myTilePos[i], MAX_OBJECTS, MIN_OBJECTS);
            }
		}
	}

	public void AddObjects (Vector3 tileCenter, float MAX, float MIN) {

        // With TILE_SIZE 10 and centre (10,0), objects land in x 5 to 15 and y -5 to 5.
        float xLeft = tileCenter.x - halfTile;
        float xRight = tileCenter.x + halfTile;
        float yBottom = tileCenter.y - halfTile;
        float yUpper = tileCenter.y + halfTile;

        int objectCount = (int)Mathf.Round(Random.Range(MAX, MIN));
		
	// Create between MIN and MAX object instances in the current tile
	
		for (int i=0; i < objectCount; i++) {
			
			// The int overload excludes its upper bound, so the index stays below NPC_TYPE.Length.
			int NPC_CHOICE = Random.Range(0,NPC_TYPE.Length);

            float tileX = Random.Range(xLeft, xRight);
            float tileY = Random.Range(yBottom, yUpper);
            Vector3 location = new Vector3(tileX, tileY, 0);
			
            Transform objectOnTile = Instantiate(NPC_TYPE[NPC_CHOICE], location, transform.rotation);
            objectOnTile.transform.parent = NPCholder;

		}
	}

// Calculate the center of the Tiles. Everything else is based on the center.
	
    Vector3 TileUpperLeft () {        
        return new Vector3() { x = currentCenter.x - TILE_SIZE, y = currentCenter.y + TILE_SIZE };
	}
    Vector3 TileCenterLeft () {
        return new Vector3() { x = currentCenter.x - TILE_SIZE, y = currentCenter.y };
	}
    Vector3 TileBottomLeft () {
        return new Vector3() { x = currentCenter.x - TILE_SIZE, y = currentCenter.y - TILE_SIZE };
	}
    Vector3 TileUpperCenter () {
        return new Vector3() { x = currentCenter.x, y = currentCenter.y + TILE_SIZE };
	}
    Vector3 TileBottomCenter () {
        return new Vector3() { x = currentCenter.x, y = currentCenter.y - TILE_SIZE };
	}
    Vector3 TileUpperRight () {
        return new Vector3() { x = currentCenter.x + TILE_SIZE, y = currentCenter.y + TILE_SIZE };
	}
    Vector3 TileCenterRight () {
        return new Vector3() { x = currentCenter.x + TILE_SIZE, y = currentCenter.y };
    }
    Vector3 TileBottomRight()
    {
        return new Vector3() { x = currentCenter.x + TILE_SIZE, y = currentCenter.y - TILE_SIZE };
	}
}
