using UnityEngine;

/// <summary>
/// Holds the terrain prefabs and asks GameController for the next terrain whenever the camera
/// comes within SpawnDistance of the last one placed.
/// </summary>
public class TerrainManager : MonoBehaviour
{
	public static TerrainManager Instace;

	public GameObject[] Terrains;
	public GameObject DefaultTerrain;
	public float SpawnDistance = 20f;

	void Awake()
	{
		if (Instace == null)
		{
			Instace = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		var game = GameController.Instance;
		if (!game.Started || game.Paused || game.GameOvered)
		{
			return;
		}

		var last = game.LastTerrainTransform;
		if (last == null || last.position.y - game.MainCamera.transform.position.y < SpawnDistance)
		{
			game.CreateNewTerrain();
		}
	}

	/// <summary>
	/// A negative index picks a random terrain.
	/// </summary>
	public GameObject GetTerrain(int index)
	{
		return index < 0 ? Terrains[Random.Range(0, Terrains.Length)] : Terrains[index];
	}
}
