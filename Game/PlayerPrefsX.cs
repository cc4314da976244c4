using System;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// Keeps int and float arrays in PlayerPrefs. Each array is written into bytes, one type byte
/// then four bytes a value, through the array adapters, and saved as a Base64 string. A key that
/// was never saved, or holds another type, reads back as an empty array.
/// </summary>
public class PlayerPrefsX {
	
	private const byte IntType = 0;
	private const byte FloatType = 1;
	
	public static bool SetIntArray(string key, int[] intArray) {
		return SetValue(key, intArray, IntType, IntArrayAdapter.Adapt(ConvertFromInt));
	}
	
	public static bool SetFloatArray(string key, float[] floatArray) {
		return SetValue(key, floatArray, FloatType, FloatArrayAdapter.Adapt(ConvertFromFloat));
	}
	
	public static int[] GetIntArray(string key) {
		byte[] bytes = GetBytes(key, IntType);
		int[] intArray = new int[bytes.Length / 4];
		GetValue(intArray, bytes, IntArrayAdapter.Adapt(ConvertToInt));
		return intArray;
	}
	
	public static float[] GetFloatArray(string key) {
		byte[] bytes = GetBytes(key, FloatType);
		float[] floatArray = new float[bytes.Length / 4];
		GetValue(floatArray, bytes, FloatArrayAdapter.Adapt(ConvertToFloat));
		return floatArray;
	}
	
	private static bool SetValue(string key, System.Collections.IList array, byte type, ArrayInvoker convert) {
		byte[] bytes = new byte[1 + array.Count * 4];
		bytes[0] = type;
		for (int i = 0; i < array.Count; i++) {
			convert(array, bytes, i);
		}
		PlayerPrefs.SetString(key, Convert.ToBase64String(bytes));
		return true;
	}
	
	/// <summary>The values' bytes, without the type byte; none when the key is missing or of another type.</summary>
	private static byte[] GetBytes(string key, byte type) {
		if (!PlayerPrefs.HasKey(key)) return new byte[0];
		byte[] bytes;
		try {
			bytes = Convert.FromBase64String(PlayerPrefs.GetString(key));
		}
		catch (FormatException) {
			return new byte[0];
		}
		if (bytes.Length < 1 || bytes[0] != type || (bytes.Length - 1) % 4 != 0) return new byte[0];
		byte[] values = new byte[bytes.Length - 1];
		Array.Copy(bytes, 1, values, 0, values.Length);
		return values;
	}
	
	private static void GetValue(System.Collections.IList array, byte[] bytes, ArrayInvoker convert) {
		for (int i = 0; i < array.Count; i++) {
			convert(array, bytes, i);
		}
	}
	
	private static void ConvertFromInt(int[] array, byte[] bytes, int i) {
		Array.Copy(BitConverter.GetBytes(array[i]), 0, bytes, 1 + i * 4, 4);
	}
	
	private static void ConvertFromFloat(float[] array, byte[] bytes, int i) {
		Array.Copy(BitConverter.GetBytes(array[i]), 0, bytes, 1 + i * 4, 4);
	}
	
	private static void ConvertToInt(int[] array, byte[] bytes, int i) {
		array[i] = BitConverter.ToInt32(bytes, i * 4);
	}
	
	private static void ConvertToFloat(float[] array, byte[] bytes, int i) {
		array[i] = BitConverter.ToSingle(bytes, i * 4);
	}
}
