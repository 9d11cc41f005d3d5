// Little-endian table data: Int32 and float as 4 bytes; string = Int32 byte length + UTF-8 bytes; array = Int32 count + items.
using System.IO;
using System.Text;

/// <summary>
/// Reads one table blob front to back; every read advances the shared position, so fields must be
/// read in the order they were written.
/// </summary>
public class BinaryStream
{
	private MemoryStream	m_stream;
	private BinaryReader	m_reader;

	public BinaryStream(byte[] bytes)
	{
		m_stream = new MemoryStream(bytes, false);
		m_reader = new BinaryReader(m_stream, Encoding.UTF8);
	}

	public int ReadInt32()
	{
		return m_reader.ReadInt32();
	}

	public float ReadFloat()
	{
		return m_reader.ReadSingle();
	}

	public string ReadString()
	{
		// Worked example: the prefix 03 00 00 00 followed by three bytes gives a three-byte
		// string; a multi-byte character counts its bytes, not its characters.
		int length = m_reader.ReadInt32();
		return Encoding.UTF8.GetString(m_reader.ReadBytes(length));
	}

	public int[] ReadInt32Array()
	{
		// The count prefix sizes the array, so a negative count throws before any item is read.
		int[] items = new int[m_reader.ReadInt32()];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = ReadInt32();
		}
		return items;
	}

	public float[] ReadFloatArray()
	{
		float[] items = new float[m_reader.ReadInt32()];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = ReadFloat();
		}
		return items;
	}

	public string[] ReadStringArray()
	{
		string[] items = new string[m_reader.ReadInt32()];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = ReadString();
		}
		return items;
	}

	public bool Eof()
	{
		// True once every byte has been consumed, so rows can be read in a loop until then.
		return m_stream.Position >= m_stream.Length;
	}

	public void Close()
	{
		m_reader.Close();
	}
}
