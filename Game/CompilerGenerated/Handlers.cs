using System;

namespace CompilerGenerated
{
	// The handler shapes the adapters in CompilerGenerated.cs wrap: a typed array or list, the bytes it is
	// read from or written to, and (for arrays) the position in those bytes.
	public delegate void IIntArrayHandler(int[] array, byte[] bytes, int index);
	public delegate void IFloatArrayHandler(float[] array, byte[] bytes, int index);
	public delegate void IVector2ArrayHandler(UnityEngine.Vector2[] array, byte[] bytes, int index);
	public delegate void IVector3ArrayHandler(UnityEngine.Vector3[] array, byte[] bytes, int index);
	public delegate void IQuaternionArrayHandler(UnityEngine.Quaternion[] array, byte[] bytes, int index);
	public delegate void IColorArrayHandler(UnityEngine.Color[] array, byte[] bytes, int index);
	public delegate void IIntListHandler(System.Collections.Generic.List<int> list, byte[] bytes);
	public delegate void IFloatListHandler(System.Collections.Generic.List<float> list, byte[] bytes);
	public delegate void ArrayInvoker(System.Collections.IList array, byte[] bytes, int index);
	public delegate void ListInvoker(System.Collections.IList list, byte[] bytes);
}
