/*
 * Hands this menu's maxIndex to MenuButtonController on start; Update does nothing.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    [SerializeField] MenuButtonController menuButtonController;

    [SerializeField] int maxIndex;
    
       void Start()
       {
          menuButtonController.setMaxIndex(maxIndex);
       }
       
       void Update()
       {
              
       }
}
