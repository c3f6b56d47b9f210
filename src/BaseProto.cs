// What CCommandPool.GetProto returns: the generated ProtoCmd classes implement only IExtensible.
global using BaseProto = ProtoBuf.IExtensible;
