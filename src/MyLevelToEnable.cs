/*
 * Activates LevelStart's child for the 1-based MyGameMenu.Level, so level 3 enables child 2.
 */
using UnityEngine;

public class MyLevelToEnable : MonoBehaviour
{
    public GameObject LevelStart;
    private void Awake()
    {
      
        LevelStart.transform.GetChild(MyGameMenu.Level - 1).gameObject.SetActive(true);
    }

}
