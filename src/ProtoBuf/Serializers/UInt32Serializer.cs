/*
 * Reads and writes unsigned 32-bit values for protobuf-net. No old value is needed, and Read
 * returns the value decoded by ProtoReader, ignoring the value passed in.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	internal sealed class UInt32Serializer : IProtoSerializer
	{
		private static readonly Type expectedType = typeof(uint);
		public UInt32Serializer(ProtoBuf.Meta.TypeModel model)
		{
		}

		public Type ExpectedType { get { return expectedType; } }

		bool IProtoSerializer.RequiresOldValue { get { return false; } }
		bool IProtoSerializer.ReturnsValue { get { return true; } }

        public object Read(object value, ProtoReader source)
		{
			return source.ReadUInt32();
		}
		/// <summary>
		/// Unboxing anything other than a uint throws InvalidCastException.
		/// </summary>
		public void Write(object value, ProtoWriter dest) { ProtoWriter.WriteUInt32((UInt32)value, dest); }
	}
}
