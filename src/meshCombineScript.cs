/*
 * At start, merges every mesh under this object, including its own, into one new mesh and hides
 * the renderers of the original parts. The result is drawn with margedMaterial, so the parts are
 * drawn as a single mesh.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
public class meshCombineScript : MonoBehaviour
{
	public Material margedMaterial;
	
    void Start() {

		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];

		for (int i = 0; i < meshFilters.Length; i++) {
			combine[i].mesh = meshFilters[i].sharedMesh;
			// localToWorldMatrix bakes each part into world space, so the merged mesh lines up
			// only if this object has no offset, rotation or scale in the world.
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;

			meshFilters[i].gameObject.renderer.enabled = false;
		}

		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine); 
		transform.gameObject.SetActive(true);
		gameObject.renderer.enabled = true;

		gameObject.renderer.material = margedMaterial;
    }
}
