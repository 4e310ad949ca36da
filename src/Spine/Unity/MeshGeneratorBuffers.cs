/*
 * Value struct bundling a vertex count, position, UV and color arrays and a MeshGenerator; its
 * copies share the same arrays.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Spine.Unity
{
	public struct MeshGeneratorBuffers
	{
		public int vertexCount;

		public Vector3[] vertexBuffer;

		public Vector2[] uvBuffer;

		public Color32[] colorBuffer;

		public MeshGenerator meshGenerator;
	}
}
