/*
 * Holds a string's UTF-8 bytes in a MemoryStream and gives them to COM through explicit IStream
 * members that forward to the stream's own read, write, seek and length calls. Counts go out
 * through the caller's pointers only when those are non-null. Commit, Revert and the lock calls do
 * nothing, as the data lives only in memory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace ixvoTra.COM.Outlook2010
{
	/// <summary>
	/// A read/write stream over the UTF-8 bytes of a string, handed to Outlook as an IStream (form region
	/// manifest and storage).
	/// </summary>
	internal class ByteArrayStream : MemoryStream, IStream
	{
		public ByteArrayStream(string strData)
			: base()
		{
			// Null is taken as an empty string, giving a zero-length stream.
			byte[] abData = Encoding.UTF8.GetBytes(strData ?? String.Empty);
			base.Write(abData, 0, abData.Length);
			// Rewound after writing, so the first Read starts at byte 0.
			Position = 0;
		}

		#region IStream Members

		void IStream.Read(byte[] pv, int cb, IntPtr pcbRead)
		{
			// iRead can be less than cb near the end; that count, not cb, is reported.
			int iRead = Read(pv, 0, cb);
			if (pcbRead != IntPtr.Zero)
				Marshal.WriteInt32(pcbRead, iRead);
		}

		void IStream.Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			Write(pv, 0, cb);
			if (pcbWritten != IntPtr.Zero)
				Marshal.WriteInt32(pcbWritten, cb);
		}

		void IStream.Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
		{
			// IStream origins 0, 1 and 2 (set, current, end) map one to one onto SeekOrigin.
			long lPosition = Seek(dlibMove, (SeekOrigin)dwOrigin);
			if (plibNewPosition != IntPtr.Zero)
				Marshal.WriteInt64(plibNewPosition, lPosition);
		}

		void IStream.SetSize(long libNewSize)
		{
			SetLength(libNewSize);
		}

		void IStream.CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
		{
			// Copies at most what remains: Length 10, Position 4, cb 100 gives 6 bytes; a position
			// past the end gives 0.
			byte[] abData = new byte[Math.Max(0, Math.Min(cb, Length - Position))];
			int iRead = Read(abData, 0, abData.Length);
			pstm.Write(abData, iRead, IntPtr.Zero);
			if (pcbRead != IntPtr.Zero)
				Marshal.WriteInt64(pcbRead, iRead);
			if (pcbWritten != IntPtr.Zero)
				Marshal.WriteInt64(pcbWritten, iRead);
		}

		void IStream.Commit(int grfCommitFlags)
		{
		}

		void IStream.Revert()
		{
		}

		void IStream.LockRegion(long libOffset, long cb, int dwLockType)
		{
		}

		void IStream.UnlockRegion(long libOffset, long cb, int dwLockType)
		{
		}

		void IStream.Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
		{
			pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
			// Only type and size are filled; the other STATSTG fields stay zero.
			pstatstg.type = 2; // STGTY_STREAM
			pstatstg.cbSize = Length;
		}

		void IStream.Clone(out IStream ppstm)
		{
			// The clone gets its own copy of the bytes and the same position, so reading one
			// doesn't move the other.
			ByteArrayStream oClone = new ByteArrayStream(String.Empty);
			byte[] abData = ToArray();
			oClone.Write(abData, 0, abData.Length);
			oClone.Position = Position;
			ppstm = oClone;
		}

		#endregion
	}
}
