/*
 * Reads and writes unsigned 16-bit values for protobuf-net. No old value is needed, and Read
 * returns the value decoded by ProtoReader, ignoring the value passed in.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	internal class UInt16Serializer : IProtoSerializer
	{
		private static readonly Type expectedType = typeof(ushort);
		public UInt16Serializer(ProtoBuf.Meta.TypeModel model)
		{
		}

		public virtual Type ExpectedType { get { return expectedType; } }

		bool IProtoSerializer.RequiresOldValue { get { return false; } }
		bool IProtoSerializer.ReturnsValue { get { return true; } }

        public virtual object Read(object value, ProtoReader source)
		{
			return source.ReadUInt16();
		}
		/// <summary>
		/// Unboxing anything other than a ushort throws InvalidCastException.
		/// </summary>
		public virtual void Write(object value, ProtoWriter dest) { ProtoWriter.WriteUInt16((UInt16)value, dest); }
	}
}
