/*
 * Lets handlers typed for one kind of array or list be stored and called through two shared
 * delegate types: ArrayInvoker takes a list, a byte array and an int, and ListInvoker takes a list
 * and a byte array. Each adapter's static Adapt creates an instance that holds the typed handler
 * and returns a delegate bound to that instance's Invoke. When the delegate runs, Invoke casts the
 * untyped IList back to the concrete array or List type and passes every argument on unchanged.
 * The adapters differ only in element type and in which delegate they produce.
 */
using System;

namespace CompilerGenerated
{
	[Serializable]
	internal sealed class IntArrayAdapter
	{
		public IntArrayAdapter(IIntArrayHandler from)
		{
			this.intArrayHandler = from;
		}

		/// <summary>
		/// The cast goes through object, so any IList that is not exactly an int[] throws
		/// InvalidCastException here, for example a List&lt;int&gt;. A null list passes the cast
		/// and reaches the handler as null.
		/// </summary>
		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			intArrayHandler((int[]) (object) arg0, arg1, arg2);
		}

		/// <summary>
		/// Each call allocates a new adapter. Two Adapt calls with the same handler therefore give
		/// delegates with different targets, and those delegates do not compare equal.
		/// </summary>
		public static ArrayInvoker Adapt(IIntArrayHandler @from)
		{
			return new ArrayInvoker(new IntArrayAdapter(@from).Invoke);
		}

		/// <summary>
		/// Set once by the constructor and read only by Invoke.
		/// </summary>
		protected IIntArrayHandler intArrayHandler;
	}

	[Serializable]
	internal sealed class FloatArrayAdapter
	{
		public FloatArrayAdapter(IFloatArrayHandler from)
		{
			this.floatArrayHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			floatArrayHandler((float[]) (object) arg0, arg1, arg2);
		}

		public static ArrayInvoker Adapt(IFloatArrayHandler @from)
		{
			return new ArrayInvoker(new FloatArrayAdapter(@from).Invoke);
		}

		protected IFloatArrayHandler floatArrayHandler;
	}

	[Serializable]
	internal sealed class Vector2ArrayAdapter
	{
		public Vector2ArrayAdapter(IVector2ArrayHandler from)
		{
			this.vector2ArrayHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			// The array must be a UnityEngine.Vector2[] exactly, because an array of any other
			// element type fails this cast.
			vector2ArrayHandler((UnityEngine.Vector2[]) (object) arg0, arg1, arg2);
		}

		public static ArrayInvoker Adapt(IVector2ArrayHandler @from)
		{
			return new ArrayInvoker(new Vector2ArrayAdapter(@from).Invoke);
		}

		protected IVector2ArrayHandler vector2ArrayHandler;
	}

	[Serializable]
	internal sealed class Vector3ArrayAdapter
	{
		public Vector3ArrayAdapter(IVector3ArrayHandler from)
		{
			this.vector3ArrayHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			vector3ArrayHandler((UnityEngine.Vector3[]) (object) arg0, arg1, arg2);
		}

		public static ArrayInvoker Adapt(IVector3ArrayHandler @from)
		{
			return new ArrayInvoker(new Vector3ArrayAdapter(@from).Invoke);
		}

		protected IVector3ArrayHandler vector3ArrayHandler;
	}

	[Serializable]
	internal sealed class QuaternionArrayAdapter
	{
		public QuaternionArrayAdapter(IQuaternionArrayHandler from)
		{
			this.quaternionArrayHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			quaternionArrayHandler((UnityEngine.Quaternion[]) (object) arg0, arg1, arg2);
		}

		public static ArrayInvoker Adapt(IQuaternionArrayHandler @from)
		{
			return new ArrayInvoker(new QuaternionArrayAdapter(@from).Invoke);
		}

		protected IQuaternionArrayHandler quaternionArrayHandler;
	}

	[Serializable]
	internal sealed class ColorArrayAdapter
	{
		public ColorArrayAdapter(IColorArrayHandler from)
		{
			this.colorArrayHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2)
		{
			colorArrayHandler((UnityEngine.Color[]) (object) arg0, arg1, arg2);
		}

		public static ArrayInvoker Adapt(IColorArrayHandler @from)
		{
			return new ArrayInvoker(new ColorArrayAdapter(@from).Invoke);
		}

		protected IColorArrayHandler colorArrayHandler;
	}

	[Serializable]
	internal sealed class IntListAdapter
	{
		public IntListAdapter(IIntListHandler from)
		{
			this.intListHandler = from;
		}

		/// <summary>
		/// There is no int argument here, unlike the array adapters. A plain int[] is an IList but
		/// not a List&lt;int&gt;, so passing one fails this cast.
		/// </summary>
		public void Invoke(System.Collections.IList arg0, byte[] arg1)
		{
			intListHandler((System.Collections.Generic.List<int>) (object) arg0, arg1);
		}

		/// <summary>
		/// Returns ListInvoker rather than ArrayInvoker, so list handlers and array handlers cannot
		/// be stored in the same delegate slot.
		/// </summary>
		public static ListInvoker Adapt(IIntListHandler @from)
		{
			return new ListInvoker(new IntListAdapter(@from).Invoke);
		}

		protected IIntListHandler intListHandler;
	}

	[Serializable]
	internal sealed class FloatListAdapter
	{
		public FloatListAdapter(IFloatListHandler from)
		{
			this.floatListHandler = from;
		}

		public void Invoke(System.Collections.IList arg0, byte[] arg1)
		{
			floatListHandler((System.Collections.Generic.List<float>) (object) arg0, arg1);
		}

		public static ListInvoker Adapt(IFloatListHandler @from)
		{
			return new ListInvoker(new FloatListAdapter(@from).Invoke);
		}

		protected IFloatListHandler floatListHandler;
	}
}
