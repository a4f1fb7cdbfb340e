/*
 * Records whether the tile's sprite has ever been visible to a camera.
 */
using UnityEngine;

public class TileScript : MonoBehaviour {
	public float TILE_SIZE;
	bool visited;
	public Transform[] tileType;

	public Transform[] myTile;
	SpriteRenderer myRenderer;
	// Use this for initialization
	void Awake () {
	myTile = new Transform[9];
		myRenderer = gameObject.GetComponent<SpriteRenderer>();
		// Slot 5 of the nine-slot array holds this tile itself.
		myTile[5] = gameObject.transform;
	}
	
	void Start () {
	
	
	}

	void Update () {
		if(!visited && myRenderer.isVisible){

			// Once set, visited is never cleared.
			visited = true;
		}
}
}
