using UnityEngine;

/// <summary>
/// Destroys every MeshCollider in the scene when the scene starts
/// </summary>
public class ComponentRemover : MonoBehaviour
{
	void Start()
	{
		foreach (MeshCollider c in FindObjectsOfType<MeshCollider>())
		{
			// Only the collider components go; their GameObjects and meshes stay.
			Destroy(c);
		}
	}
}
