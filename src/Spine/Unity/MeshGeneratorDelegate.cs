/*
 * Callback signature that receives MeshGeneratorBuffers by value and returns nothing.
 */
namespace Spine.Unity
{
	public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
}
