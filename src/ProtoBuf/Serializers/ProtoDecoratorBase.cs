using System;

namespace ProtoBuf.Serializers
{
	/// <summary>
	/// A serializer that hands its value on to the Tail serializer in another form.
	/// </summary>
	public abstract class ProtoDecoratorBase : IProtoSerializer
	{
		protected readonly IProtoSerializer Tail;
		protected ProtoDecoratorBase(IProtoSerializer tail) { this.Tail = tail; }
		public abstract Type ExpectedType { get; }
		public abstract bool RequiresOldValue { get; }
		public abstract bool ReturnsValue { get; }
		public abstract void Write(object value, ProtoWriter dest);
		public abstract object Read(object value, ProtoReader source);
	}
}
