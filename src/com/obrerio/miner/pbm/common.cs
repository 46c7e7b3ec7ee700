/*
 * Protobuf-net contracts for the enums shared by the game's server messages. Each member's
 * ProtoEnum Name equals its C# name, and each Value equals its C# number, so the numbers sent on
 * the wire are the same integers the code compares against. Changing a Value changes what is sent
 * and read, so both ends must agree on it.
 */
using ProtoBuf;
namespace com.obrerio.miner.pbm {
              /// <summary>
              /// Outcome code carried in responses. SUCCESS is 0, and the other members name
              /// specific reasons for refusal or failure, such as not enough gold or diamonds, an
              /// over-long input, or a season that has not opened.
              /// </summary>
              [global::ProtoBuf.ProtoContract(Name=@"Result")]
              public enum Result
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
                SUCCESS = 0,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"FAILURE", Value=1)]
                FAILURE = 1,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ILLEGAL", Value=2)]
                ILLEGAL = 2,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=3)]
                ERROR = 3,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ROLE_CREATED", Value=4)]
                ROLE_CREATED = 4,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ROLE_REPEAT", Value=5)]
                ROLE_REPEAT = 5,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"INSUFFICIENT_GOLD", Value=6)]
                INSUFFICIENT_GOLD = 6,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"INSUFFICIENT_DIAMOND", Value=7)]
                INSUFFICIENT_DIAMOND = 7,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"LENGTH_TOO_LONG", Value=8)]
                LENGTH_TOO_LONG = 8,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"NEED_GET_AWARD", Value=9)]
                NEED_GET_AWARD = 9,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"SEASON_NOT_OPENED", Value=10)]
                SEASON_NOT_OPENED = 10
              }

              /// <summary>
              /// Numbering starts at 1, so default(SeasonStatus) is 0, which is not one of the
              /// named members.
              /// </summary>
              [global::ProtoBuf.ProtoContract(Name=@"SeasonStatus")]
              public enum SeasonStatus
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"OPEN", Value=1)]
                OPEN = 1,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"CLOSE", Value=2)]
                CLOSE = 2,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"STAND_BY", Value=3)]
                STAND_BY = 3
              }

              /// <summary>
              /// Tells whether an award is a currency amount or an item, pointing to Currency or
              /// PropType respectively.
              /// </summary>
              [global::ProtoBuf.ProtoContract(Name=@"AwardTypes")]
              public enum AwardTypes
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"CURRENCY", Value=0)]
                CURRENCY = 0,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"PROP", Value=1)]
                PROP = 1
              }

              [global::ProtoBuf.ProtoContract(Name=@"Currency")]
              public enum Currency
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"DIAMOND", Value=0)]
                DIAMOND = 0,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"GOLD", Value=1)]
                GOLD = 1
              }

              /// <summary>
              /// These numbers are separate from the hundreds-digit categories used in prop ids by
              /// PropTool; for example, BAG is 1 here but bag ids fall in the 200s.
              /// </summary>
              [global::ProtoBuf.ProtoContract(Name=@"PropType")]
              public enum PropType
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"BAG", Value=1)]
                BAG = 1,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"LANTERN", Value=2)]
                LANTERN = 2,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ROLE_MODEL", Value=3)]
                ROLE_MODEL = 3,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"WEAPON", Value=4)]
                WEAPON = 4
              }

              /// <summary>
              /// Its GOLD (3) is a different member from Currency.GOLD (1), so the two must not be
              /// converted by casting the number.
              /// </summary>
              [global::ProtoBuf.ProtoContract(Name=@"RankType")]
              public enum RankType
              {
                
                [global::ProtoBuf.ProtoEnum(Name=@"SCORE", Value=0)]
                SCORE = 0,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"KILL", Value=1)]
                KILL = 1,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"ORE", Value=2)]
                ORE = 2,
                      
                [global::ProtoBuf.ProtoEnum(Name=@"GOLD", Value=3)]
                GOLD = 3
              }

}
