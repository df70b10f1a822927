/*
 * Once started, waits six seconds, then runs Reload, which sets FadeInOut.changeLevelFade, waits
 * two more seconds and loads a scene chosen from Grid.state and the current level name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class died : MonoBehaviour
{
    public IEnumerator Start()
    {
        
        yield return new WaitForSeconds(6);
        StartCoroutine(Reload());
    }
    
    
    
  void Update()
   {}
    
    public IEnumerator Reload()
    {
        FadeInOut.changeLevelFade = true;
        yield return new WaitForSeconds(2);
        // After a win, level1 leads to level2, level2 to level3, level3 to level4 and level4 to
        // "end"; a state other than "gameWon" or "inGame" loads nothing.
        if(Grid.state=="gameWon" && Application.loadedLevelName=="level1")
        level2();
        if(Grid.state=="gameWon" && Application.loadedLevelName=="level2")
        level3();
        if(Grid.state=="gameWon" && Application.loadedLevelName=="level3")
        level4();
        if(Grid.state=="gameWon" && Application.loadedLevelName=="level4")
        End();
        if(Grid.state=="inGame")
        
        Application.LoadLevel("newmenu");
    }
        
    
    public void level2()
    {
        Application.LoadLevel("level2");
    }
    public void level3()
    {
        Application.LoadLevel("level3");
    }
    
    public void level4()
    {
        Application.LoadLevel("level4");
    }
    public void End()
    {
        Application.LoadLevel("end");
    }  
}
