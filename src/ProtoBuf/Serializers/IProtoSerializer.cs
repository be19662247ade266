using System;

namespace ProtoBuf.Serializers
{
	/// <summary>
	/// Reads and writes one value of ExpectedType; the package keeps its own interface internal.
	/// </summary>
	public interface IProtoSerializer
	{
		Type ExpectedType { get; }
		bool RequiresOldValue { get; }
		bool ReturnsValue { get; }
		void Write(object value, ProtoWriter dest);
		object Read(object value, ProtoReader source);
	}
}
