/*
 * Holds a private game state and a public game manager link, and returns the state on request.
 */
using UnityEngine;
using UnityEngine.UI;



public class GameStateViewer : MonoBehaviour
{
    private GameState gameState;
    public GameManager gameManager;
    
    public void Refresh()
    {
    }
    public GameState GetGameState()
    {
        return gameState;    
    }
}
