/*
 * Routes bundle resource loads to AppBundleCache in two ways. AppBundle's Load overloads choose
 * the loader from the callback's parameter type and call the callback at once with the loaded
 * value. AppBundleRegistry keeps loaded resources in a fixed array by index, to be read back later
 * with Get. Init must run before any Enqueue, Register or Get call, and every index must lie
 * between 0 and resourceCount - 1.
 */
using System;
using Uno;
using Uno.Audio;
using Uno.Collections;
using Uno.Content.Fonts;
using Uno.Content.Models;
using Uno.Graphics;

namespace Uno.Platform
{
	public static class AppBundle
	{
		public static void Load(string filename, Action<string> result)
		{
			result(AppBundleCache.LoadText(filename));
		}

		public static void Load(string filename, Action<Buffer> result)
		{
			result(AppBundleCache.LoadBuffer(filename));
		}

		public static void Load(string filename, PlayHint hint, Action<Sound> result)
		{
			result(AppBundleCache.LoadSound(filename, hint));
		}

		public static void Load(string filename, Action<Texture2D> result)
		{
			result(AppBundleCache.LoadTexture2D(filename));
		}

		public static void Load(string filename, Action<FontFace> result)
		{
			result(AppBundleCache.LoadFontFace(filename));
		}

		public static void Load(string filename, Action<TextureCube> result)
		{
			result(AppBundleCache.LoadTextureCube(filename));
		}
	}

	/**
		Keep track of resources requested by UX and load them.
	*/
	public static class AppBundleRegistry
	{
		/// <summary>
		/// Holds one slot per resource index. It is null until Init, so any earlier call throws,
		/// and an index outside the array throws IndexOutOfRangeException.
		/// </summary>
		private static object[] _data;

		/// <summary>
		/// Replaces the whole array and drops every earlier entry. For example, Init(3) allows
		/// indices 0, 1 and 2.
		/// </summary>
		public static void Init(int resourceCount)
		{
			_data = new object[resourceCount];
		}

		/// <summary>
		/// Loads at once rather than queuing. A later call for the same index overwrites the
		/// earlier entry; the same holds for each Enqueue method below.
		/// </summary>
		public static void EnqueueString(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadText(filename);
		}

		public static void EnqueueTexture2D(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadTexture2D(filename);
		}

		public static void EnqueueTextureCube(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadTextureCube(filename);
		}

		public static void EnqueueBuffer(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadBuffer(filename);
		}

		public static void EnqueueVertexBuffer(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadVertexBuffer(filename);
		}

		public static void EnqueueIndexBuffer(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadIndexBuffer(filename);
		}

		public static void EnqueueSound(int index, string filename, PlayHint mode)
		{
			_data[index] = AppBundleCache.LoadSound(filename, mode);
		}

		public static void EnqueueFontFace(int index, string filename)
		{
			_data[index] = AppBundleCache.LoadFontFace(filename);
		}

		/// <summary>
		/// Stores a caller-supplied object in the slot, overwriting whatever an Enqueue call put
		/// there.
		/// </summary>
		public static void Register (int index, object data)
		{
			_data[index] = data;
		}

		/**
			Get a resource by index that was prepared while loading start resources.
		*/
		public static object Get (int index)
		{
			// Returns null for an index that no call has filled since the last Init.
			return _data[index];
		}
	}
}
