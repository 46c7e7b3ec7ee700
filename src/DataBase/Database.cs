/*
 * Enumerations labelling a binary table's layout, container kind and one-byte scalar value tags.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

namespace DataBase
{
	enum DBBinMODE
	{
		Array   = 0,
		IntDict = 1,
		StrDict = 2,
	}

	enum DBBinCOMPLEX
	{
		None = 0,
		List = 1,
		Dict = 2,
	}

	enum DBBinData
	{
		Null   = 0x00,
		Int    = 0x01,
		Bool   = 0x02,
		Float  = 0x03,
		String = 0x04,
	}
}
