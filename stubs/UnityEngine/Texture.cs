// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and TextureFormat (Unity 4): pixels in memory; EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3
	}

	public class Texture : Object {
		internal int _width;
		internal int _height;
		internal Color32[] _pixels = new Color32[0];

		internal void _Allocate(int width, int height) {
			_width = Math.Max(0, width);
			_height = Math.Max(0, height);
			_pixels = new Color32[_width * _height];
			for(int i = 0; i < _pixels.Length; i++) {
				_pixels[i] = new Color32(0, 0, 0, 255);
			}
		}
	}

	public class RenderTexture : Texture {
		/// <summary>The texture that ReadPixels reads from.</summary>
		public static RenderTexture active;

		/// <summary>
		/// The depth argument is ignored in this stub, whereas Unity gives the texture a depth
		/// buffer of that many bits.
		/// </summary>
		public RenderTexture(int width, int height, int depth) {
			_Allocate(width, height);
		}

		/// <summary>Frees the pixels, as Unity frees the texture's memory.</summary>
		public void Release() {
			_pixels = new Color32[0];
		}
	}

	public class Texture2D : Texture {
		private TextureFormat _format;

		/// <summary>
		/// The mipmap argument is ignored in this stub, so no mip levels are made, whereas Unity
		/// makes them when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			_format = format;
			_Allocate(width, height);
		}

		/// <summary>Copies the source rect of the active render texture (black where there is none) to (destX, destY); rows count from the bottom.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			RenderTexture from = RenderTexture.active;
			for(int y = 0; y < (int)source.height; y++) {
				for(int x = 0; x < (int)source.width; x++) {
					int dx = destX + x, dy = destY + y;
					if(dx < 0 || dy < 0 || dx >= _width || dy >= _height) {
						continue;
					}
					int sx = (int)source.x + x, sy = (int)source.y + y;
					Color32 c = new Color32(0, 0, 0, 255);
					if(from != null && sx >= 0 && sy >= 0 && sx < from._width && sy < from._height) {
						c = from._pixels[sy * from._width + sx];
					}
					_pixels[dy * _width + dx] = c;
				}
			}
		}

		/// <summary>
		/// Does nothing in this stub because the pixels live only in memory, whereas Unity's Apply
		/// uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() {
		}

		/// <summary>An 8-bit RGB (RGB24) or RGBA PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG() {
			bool alpha = _format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			for(int y = _height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for(int x = 0; x < _width; x++) {
					Color32 c = _pixels[y * _width + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					if(alpha) {
						raw.WriteByte(c.a);
					}
				}
			}
			MemoryStream packed = new MemoryStream();
			using(ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) {
				raw.Position = 0;
				raw.CopyTo(z);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			_PutInt(header, 0, _width);
			_PutInt(header, 4, _height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			_Chunk(png, "IHDR", header);
			_Chunk(png, "IDAT", packed.ToArray());
			_Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void _PutInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void _Chunk(Stream s, string type, byte[] data) {
			byte[] len = new byte[4];
			_PutInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			byte[] crc = new byte[4];
			_PutInt(crc, 0, (int)_Crc32(body));
			s.Write(crc, 0, 4);
		}

		private static uint _Crc32(byte[] data) {
			uint crc = 0xFFFFFFFF;
			foreach(byte b in data) {
				crc ^= b;
				for(int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
