// Stand-in for the porting framework's Java layer, java.io: byte streams over byte arrays, DataInputStream big-endian.
using System;

namespace java.io {
	public abstract class InputStream {
		// One byte 0..255, or -1 at the end.
		public abstract int Read();
		/// <summary>
		/// Unlike Java, off and len are not checked first: a negative len returns 0 rather than
		/// throwing, and a bad off throws only after a byte has been consumed.
		/// </summary>
		public virtual int Read(byte[] b, int off, int len) {
			int n = 0;
			for (; n < len; n++) {
				int c = Read();
				if (c < 0) return n == 0 ? -1 : n;
				b[off + n] = (byte)c;
			}
			return n;
		}
		public int Read(byte[] b) { return Read(b, 0, b.Length); }
		public virtual void Close() { }
	}

	public abstract class OutputStream {
		public abstract void Write(int b);
		public virtual void Write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) Write(b[off + i]); }
		public void Write(byte[] b) { Write(b, 0, b.Length); }
	}

	public class ByteArrayInputStream : InputStream {
		readonly byte[] buf_;
		int pos_;
		public ByteArrayInputStream(byte[] buf) { buf_ = buf; }
		public override int Read() { return pos_ < buf_.Length ? buf_[pos_++] : -1; }
		public override int Read(byte[] b, int off, int len) {
			if (pos_ >= buf_.Length) return len == 0 ? 0 : -1;
			int n = Math.Min(len, buf_.Length - pos_);
			Array.Copy(buf_, pos_, b, off, n);
			pos_ += n;
			return n;
		}
	}

	public class ByteArrayOutputStream : OutputStream {
		readonly System.IO.MemoryStream buf_ = new System.IO.MemoryStream();
		public override void Write(int b) { buf_.WriteByte((byte)b); }
		public override void Write(byte[] b, int off, int len) { buf_.Write(b, off, len); }
		public byte[] ToByteArray() { return buf_.ToArray(); }
	}

	/// <summary>
	/// Of Java's DataInputStream reads, only ReadInt is here.
	/// </summary>
	public class DataInputStream : InputStream {
		readonly InputStream in_;
		public DataInputStream(InputStream input) { in_ = input; }
		public override int Read() { return in_.Read(); }
		public override int Read(byte[] b, int off, int len) { return in_.Read(b, off, len); }
		public int ReadInt() { return bririlin.unity.util.StreamUtil.ReadInt(in_); }
		public override void Close() { in_.Close(); }
	}
}
