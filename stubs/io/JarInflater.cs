// Stand-in for the porting framework's JarInflater (bririlin.unity.io): a zip archive held in a byte array.
using System.IO;
using System.IO.Compression;
using java.io;

namespace bririlin.unity.io {
	public class JarInflater {
		ZipArchive zip_;
		// A null array reads as an empty archive.
		public JarInflater(byte[] data) {
			if (data != null) zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}
		// The entry's bytes, or null when there is no such entry.
		public byte[] GetData(string name) {
			ZipArchiveEntry e = zip_ == null ? null : zip_.GetEntry(name);
			if (e == null) return null;
			using (Stream s = e.Open()) {
				var ms = new MemoryStream();
				s.CopyTo(ms);
				return ms.ToArray();
			}
		}
		public InputStream GetInputStream(string name) {
			byte[] d = GetData(name);
			return d == null ? null : new ByteArrayInputStream(d);
		}
		public void Close() {
			if (zip_ != null) zip_.Dispose();
			zip_ = null;
		}
	}
}
