/*
 * Builds the board and keeps the shared game state: Start lays out numberOfTiles tiles and mines
 * numberOfMines of them at random, Tile scripts read tilesAll and add to tilesUncovered, and
 * Update ends the round once enough tiles are uncovered.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Grid : MonoBehaviour
{
    public Tile tilePrefab;
    public int numberOfTiles=10;
    public int numberOfMines=10;
    public float distanceBetweenTiles=1;
    public int tilesPerRow=4;
    [System.NonSerialized]
    public static Tile[] tilesAll;
    [System.NonSerialized]
    public static Array tilesMined;
    [System.NonSerialized]
    public static Array tilesUnmined;
    [System.NonSerialized]
    public static int tilesUncovered;
    [System.NonSerialized]
    public static int minesRemaining;
    [System.NonSerialized]
    public static string state = "inGame";
    public GameObject Done;
    public GameObject Explosion;
        public GameObject playerLocation;
        public GameObject cubesgood;
		// Use this for initialization
    public virtual void Start()
    {
        UnityEngine.Debug.Log(Application.loadedLevelName);
        // Tiles made here run their own Start later, so tilesAll and isMined are already set when
        // they count their neighbours.
        CreateTiles();
        // Statics survive a scene load, so the counter is reset for each round.
        tilesUncovered = 0;
        state = "inGame";

	}
	
	// Update is called once per frame
    public virtual void Update()
    {
        // Win when every safe tile is uncovered: with 10 tiles and 3 mines that is 7.
        // bombExploded stays true after an explosion, so a lost round cannot also win.
        if ((state == "inGame") && (!Tile.bombExploded) && (tilesUncovered == (numberOfTiles - numberOfMines)))
            FinishGame();
        

	}
	
	public virtual void CreateTiles()
	{
		tilesAll = new Tile[numberOfTiles];
		tilesMined = new Array();
		tilesUnmined = new Array();
		
		float x=0;
		float z=0;
		
		// A row starts whenever i is a multiple of tilesPerRow; with 4 per row and spacing 1, IDs
		// 0 to 3 lie at z=1 with x=0..3 and ID 4 at z=2, x=0, so ID+tilesPerRow is the tile one
		// row up.
		for ( int i=0; i<numberOfTiles ; i++)
		{
			x = x + distanceBetweenTiles;
			
			if (i % tilesPerRow == 0)
			{
				z = z + distanceBetweenTiles;
				x = 0;
			}
			Tile newTile=(Tile) Instantiate(tilePrefab, new Vector3( transform.position.x + x , transform.position.y , transform.position.z + z) , transform.rotation);
			
			newTile.ID = i;
			newTile.tilesPerRow = tilesPerRow;
			tilesAll[i] = newTile;
		}
		AssignMines();
	
	}
	
	public virtual void AssignMines()
	{
		tilesUnmined = tilesAll;
		
		// Each pick is removed from tilesUnmined, so no tile is mined twice; Random.Range with
		// ints excludes its maximum, which keeps the index in range.
		for (int n=0; n<numberOfMines; n++)
		{
			Tile target = (Tile) tilesUnmined[UnityEngine.Random.Range(0, tilesUnmined.length)];
			
			tilesMined.Push(target);
			tilesUnmined.Remove(target);
			
						
			target.isMined = true;
			
		} 




	}
	 public virtual void FinishGame ()
    {
       state = "gameWon";
       Instantiate(Done);
             GameObject player = GameObject.Find("OVRPlayerController");
            Instantiate(cubesgood, player.transform.position, player.transform.rotation);
            GameObject[] things = GameObject.FindGameObjectsWithTag("Highlightable");
            for (int i = 0; i < things.Length; i ++) {
             GameObject thing = things[i];
       iTween.FadeTo(thing, iTween.Hash(new object[] {"alpha", 0}));
             // Once the one-second fade is over.
             Destroy(thing, 1);
           
}

    }
}
