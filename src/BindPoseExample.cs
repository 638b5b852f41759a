using UnityEngine;

public class BindPoseExample : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<Animation>();
		gameObject.AddComponent<SkinnedMeshRenderer>();
		
		SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();
		Animation animation = GetComponent<Animation>();
		
		// Create a mesh
		Mesh mesh = new Mesh();
		
		// Create 4 vertices
		mesh.vertices = new Vector3[] {
			new Vector3(-1.0f, 0.0f, 0.0f),
			new Vector3(1.0f, 0.0f, 0.0f),
			new Vector3(-1.0f, 5.0f, 0.0f),
			new Vector3(1.0f, 5.0f, 0.0f),
		};
		
		// Set up texture coordinates
		mesh.uv = new Vector2[] {
			new Vector2(0, 0),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(1, 1),
		};
		
		// Set up triangles. All 4 points are used by two triangles
		mesh.triangles = new int[] { 0, 1, 2, 1, 3, 2 };
		
		mesh.RecalculateNormals();
		
		// Create a simple material using the Diffuse shader
		smr.material = new Material(Shader.Find("Diffuse"));
		
		// Setup the bone influences for the vertices
		// Each vertex can be influenced by multiple bones but here we only use a single one for each.
		BoneWeight[] weights = new BoneWeight[4];
		// Vertices 0 and 1 (y = 0) follow the Lower bone, and 2 and 3 (y = 5) follow the Upper
		// bone.
		weights[0].boneIndex0 = 0;
		weights[0].weight0 = 1.0f;
		
		weights[1].boneIndex0 = 0;
		weights[1].weight0 = 1.0f;
		
		weights[2].boneIndex0 = 1;
		weights[2].weight0 = 1.0f;
		
		weights[3].boneIndex0 = 1;
		weights[3].weight0 = 1.0f;
		
		mesh.boneWeights = weights;
		
		// Setup the bone transforms
		Transform[] transforms = new Transform[2];
		// Index i in transforms, bindPoses and boneIndex must all refer to the same bone.
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		
		// Setup transform for lower bone
		transforms[0] = new GameObject("Lower").transform;
		transforms[0].parent = transform; // Set the game object as child
		transforms[0].localRotation = Quaternion.identity;
		transforms[0].localPosition = Vector3.zero;
		// Maps mesh space into bone space. Lower sits at the root, so this is the identity.
		bindPoses[0] = transforms[0].worldToLocalMatrix * transform.localToWorldMatrix;
		
		// Setup transform matrix for the upper bone
		transforms[1] = new GameObject("Upper").transform;
		transforms[1].parent = transform; // Set the game object as child
		transforms[1].localRotation = Quaternion.identity;
		transforms[1].localPosition = new Vector3(0, 5, 0);
		// Upper sits 5 units up, so this shifts y by -5 and the top vertices land on the bone
		// origin.
		bindPoses[1] = transforms[1].worldToLocalMatrix * transform.localToWorldMatrix;
		
		// Bind poses
		mesh.bindposes = bindPoses;
		
		// Apply bone transforms to the SkinnedMeshRenderer
		smr.bones = transforms;
		
		// Assign the mesh to the skinned mesh
		smr.sharedMesh = mesh;
		
		// Create a simple animation that is moving the lower bone back and forth
		AnimationCurve curve = new AnimationCurve();
		// Moves Lower's local z from 0 to 3 and back to 0 over 2 seconds.
		curve.keys = new Keyframe[] {new Keyframe(0, 0, 0, 0), new Keyframe(1, 3, 0, 0), new Keyframe(2, 0, 0, 0)};
		
		AnimationClip clip = new AnimationClip();
		// The path is the child's name, so it must match "Lower".
		clip.SetCurve("Lower", typeof(Transform), "m_LocalPosition.z", curve);
		// The legacy Animation component only plays clips marked legacy.
		clip.legacy = true;
		clip.wrapMode = WrapMode.PingPong;
		animation.AddClip(clip, "test");
		animation.Play("test");
	}
}
