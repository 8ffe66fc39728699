/*
 * Base class that gives subclasses a GameManager, found by scene search and cached for reuse.
 */
using UnityEngine;

public class MonoBehaviourHelper : MonoBehaviour
{
    GameManager _gameManager;
    /// <summary>
    /// get GameManager singleton
    /// </summary>
    public GameManager gameManager
	{
		get
		{
			if (_gameManager == null)
			{
				_gameManager = FindObjectOfType<GameManager>();
			}
			return _gameManager;
		}
	}
}
