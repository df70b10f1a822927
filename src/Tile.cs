/*
 * One board square: Start links up to eight neighbours from Grid.tilesAll by ID and counts how
 * many are mined, and SelectTile uncovers it, spawning a bomb or the matching number prefab, or
 * fading out a blank tile, while adding to Grid.tilesUncovered.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Tile : MonoBehaviour {

    
	public Tile tileUpper;
	public Tile tileLower;
	public Tile tileLeft;
	public Tile tileRight;
	public object Selection;

	public Tile tileUpperRight;
	public Tile tileUpperLeft;
	public Tile tileLowerRight;
	public Tile tileLowerLeft;
	
	public bool isMined;
	public int ID;
	public int tilesPerRow;
	
	public Array adjacentTiles = new Array();
	public int adjacentMines;
	
	public GameObject One;
	public GameObject Two;
	public GameObject Three;
	public GameObject Four;
	public GameObject Five;
	public GameObject Six;
	public GameObject Seven;
	public GameObject Eight;
	public GameObject Bomb;
	public GameObject cubes;
	public GameObject Blank;
	
	public Material materialIdle;
	public Material materialLightup;
	
	public string state="idle";
    [System.NonSerialized]
    public static bool bombExploded;
	public AudioClip BlankAudio;
	// Use this for initialization
	public virtual void Start () 
	{
		// bombExploded is static and shared, so every new tile clears it and a new round starts
		// without the explosion flag.
		bombExploded = false;
        // Up and down are plus and minus tilesPerRow; with 4 per row and 10 tiles, ID 5 gets upper
        // 9 and lower 1, and ID 1 has no lower tile since -3 fails inBounds.
        if (inBounds(Grid.tilesAll, (ID + tilesPerRow)))
            tileUpper = Grid.tilesAll[(ID + tilesPerRow)]; 
	   if (inBounds(Grid.tilesAll, (ID - tilesPerRow)))
	        tileLower = Grid.tilesAll[(ID - tilesPerRow)];  
       // The modulo checks stop links from wrapping across rows: ID 4 starts a row so it has no
       // left-side neighbours, and ID 3 ends one so it has no right-side neighbours.
       if ( inBounds(Grid.tilesAll, (ID - 1))  && ID % tilesPerRow != 0 )
	        tileLeft = Grid.tilesAll[ID-1];      
       if (inBounds(Grid.tilesAll, (ID + 1)) && (ID+1) % tilesPerRow != 0 )
	        tileRight = Grid.tilesAll[ID+1];

	   // ID 5's upper right would be 10, outside 0 to 9, so it stays empty and ID 5 ends with
	   // seven neighbours.
	   if (inBounds(Grid.tilesAll, (ID + tilesPerRow + 1))  && (ID+1) % tilesPerRow != 0 )
		   tileUpperRight = Grid.tilesAll[ID + tilesPerRow + 1];
	   
	   if (inBounds(Grid.tilesAll, (ID + tilesPerRow - 1))  && ID % tilesPerRow != 0 )
		   tileUpperLeft = Grid.tilesAll[ID + tilesPerRow - 1];
	   
	   if (inBounds(Grid.tilesAll, (ID - tilesPerRow + 1)) && (ID+1) % tilesPerRow != 0 )
		   tileLowerRight = Grid.tilesAll[ID - tilesPerRow  + 1];
	   
	   if (inBounds(Grid.tilesAll, (ID - tilesPerRow - 1)) && ID % tilesPerRow != 0 )
		   tileLowerLeft = Grid.tilesAll[ID - tilesPerRow - 1];
	
	
		// Only neighbours found above are added; unset fields test false.
		if(tileUpper)
			adjacentTiles.Push(tileUpper);
		if(tileLower)
			adjacentTiles.Push(tileLower);
		if(tileLeft)
			adjacentTiles.Push(tileLeft);
		if(tileRight)
			adjacentTiles.Push(tileRight);
			
		if(tileUpperRight)
			adjacentTiles.Push(tileUpperRight);
		if(tileUpperLeft)
			adjacentTiles.Push(tileUpperLeft);
		if(tileLowerRight)
			adjacentTiles.Push(tileLowerRight);
		if(tileLowerLeft)
			adjacentTiles.Push(tileLowerLeft);
	
	   // Runs after the links are made; Grid has already set isMined before this Start runs.
	   CountMines();
        
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}

	
	/// <summary>
	/// Uncovers only while idle and with Fire1 held; an unmined tile leaves idle in SwitchTile, so
	/// later calls do nothing.
	/// </summary>
	public virtual void SelectTile()
	{
		Selection = true;
        if (state == "idle" && Input.GetButton("Fire1"))
		     SwitchTile();
		
	}
	
	/// <summary>
	/// Checks only the index against the shared list; the row-edge rules are handled by the
	/// callers.
	/// </summary>
	private bool inBounds(Array inputArray, int targetID )     
     {     
         return (targetID >= 0 ) && (targetID < inputArray.length);
     }
	
	public virtual void CountMines()
	{
		// Go through each tile in the adjacent Tiles
		// and count how many have been mined
		
		adjacentMines = 0;
		foreach (Tile adjacentTile in adjacentTiles)
			if (adjacentTile.isMined)
				adjacentMines++;
	}
	
	public virtual void destroy()
	{
		
		Object.Destroy(gameObject);
	}
	public virtual void SwitchTile()
	{
	
       if(!isMined)
        state = "uncovered";
       else
        Debug.Log("PENIS");
        Debug.Log(state);

        // Selection is an object and is converted to bool here; SelectTile sets it true just
        // before calling.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Selection))
		{
	
			if(isMined)
			{
				bombExploded = true;
				
			Object.Instantiate(Bomb, transform.position, transform.rotation);

            GameObject player = GameObject.Find("OVRPlayerController");
            Object.Instantiate(this.cubes, player.transform.position, player.transform.rotation);
				
				// Destroy takes effect at the end of the frame, so the lines below still run.
				Object.Destroy(gameObject);
				// 10 matches none of the number branches below and is above 0, so the mined tile
				// spawns nothing else.
				adjacentMines = 10;
				// Counted like any tile, but Grid's win check is blocked while bombExploded is true.
				Grid.tilesUncovered = Grid.tilesUncovered + 1;

				End();

				
			}
		
		
		
		
			// Each count from 1 to 8 spawns its prefab in the tile's place and counts the tile
			// once.
			if (adjacentMines == 1 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
                Object.Instantiate(One, transform.position, transform.rotation);
               
				Object.Destroy(gameObject);
				
			}
			
			if (adjacentMines == 2 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate(Two, transform.position, transform.rotation);				
			
				Object.Destroy(gameObject);
				
			}
				
			if (adjacentMines  == 3 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate(Three, transform.position, transform.rotation);
				
				Object.Destroy(gameObject);
			}
				
			if (adjacentMines == 4 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate(Four, transform.position, transform.rotation);
				Object.Destroy(gameObject);
				
			}
				
			if (adjacentMines == 5 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate (Five, transform.position, transform.rotation);
				Object.Destroy(gameObject);
				
			}
				
			if (adjacentMines == 6 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate (Six, transform.position, transform.rotation);
				Object.Destroy(gameObject);
				
			}
				
			if (adjacentMines == 7 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate (Seven, transform.position, transform.rotation);
				Object.Destroy(gameObject);
				
			}
				
			if (adjacentMines == 8 )
			{
				
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
				Object.Instantiate (Eight, transform.position, transform.rotation);
				Object.Destroy(gameObject);	
				
			}
			
			
			
			// A blank tile turns off its highlight script, plays BlankAudio and fades out;
			// iTween's onComplete calls destroy once the fade ends.
			if(adjacentMines <= 0 )  
			{
				HighlightScript scriptComponent = (HighlightScript) GetComponent(typeof(HighlightScript));
       scriptComponent.enabled = false;
       
				Grid.tilesUncovered = Grid.tilesUncovered + 1;
		
			   audio.PlayOneShot(BlankAudio);
             iTween.FadeTo(gameObject, iTween.Hash(new object[] {"alpha", 0, "onComplete", "destroy"}));
			}
			
			
		}
	}
		
		/// <summary>
		/// Marks the tile uncovered without spawning anything or touching Grid.tilesUncovered.
		/// </summary>
		public virtual void UncoverTileExternal() {
            Debug.Log("UncoverTileExternal");
			state = "uncovered";
	}
    public virtual void End()
    {
        Debug.Log("BOOM!");
    }

}
