/*
 * Round-trips every message type through MySerializer and checks its wire format rules. Messages
 * finds the types, and the families table splits them into theory cases. Fill and Value give each
 * wire field a distinct value, so a field read into the wrong place shows. Each message must read
 * back field for field and re-serialize to the same bytes. Unless another message derives from it,
 * it must also decode to its own type by its direction prefix. The facts pin down fixed string
 * sizes, written counts and the choice of the most specific class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Xunit;

public class SerializerTests
{
    /// <summary>
    /// IncludeFields makes the JSON comparison cover the messages' fields, not only their
    /// properties.
    /// </summary>
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

    static IEnumerable<Type> Messages()
    {
        // Only types with a parameterless constructor, public or not, are tested, as Activator
        // must build them.
        return typeof(NullUserCmd).Assembly.GetTypes().Where(t => typeof(NullUserCmd).IsAssignableFrom(t)
            && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
    }

    static readonly Dictionary<string, Func<Type, bool>> families = new Dictionary<string, Func<Type, bool>>
    {
        { "logon", t => typeof(LogonUserCmd).IsAssignableFrom(t) },
        { "region", t => t == typeof(MSGS2C_RGNENTER) || t == typeof(MSGS2C_SWITCHINFO) },
        { "requests", t => t.Name.StartsWith("MSGC2S_") },
        { "trade war, league war, boss event", t => t.Name.StartsWith("MSGS2C_NEWFVF") || t.Name.StartsWith("MSGS2C_LEAGUE_WAR") || t.Name.StartsWith("MSGS2C_FVE") },
        { "battle replies", t => t.Name.StartsWith("MSGS2C_") && !t.Name.StartsWith("MSGS2C_NEWFVF") && !t.Name.StartsWith("MSGS2C_LEAGUE_WAR") && !t.Name.StartsWith("MSGS2C_FVE") && t != typeof(MSGS2C_RGNENTER) && t != typeof(MSGS2C_SWITCHINFO) },
    };

    public static IEnumerable<object[]> Families()
    {
        // One theory case per key.
        return families.Keys.Select(k => new object[] { k });
    }

    /// <summary>Gives every wire field of obj a value of its own, arrays two elements (or their fixed size).</summary>
    static object Fill(object obj, ref int seed)
    {
        foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            MemberAttribute m = f.GetCustomAttribute<MemberAttribute>();
            // Fields declared on NullUserCmd and a msgtype inherited from a base message keep the
            // values the constructor gave them; only a msgtype declared by the type itself is
            // filled.
            if (m == null || f.DeclaringType == typeof(NullUserCmd) || (f.Name == "msgtype" && f.DeclaringType != obj.GetType()))
                continue;
            f.SetValue(obj, Value(f.FieldType, m.size, ref seed));
        }
        return obj;
    }

    static object Value(Type type, int size, ref int seed)
    {
        // The seed rises on every call and is shared through ref, nested objects included, so each
        // value differs from its neighbours.
        seed++;
        if (type == typeof(string))
            return ("s" + seed).Substring(0, Math.Min(("s" + seed).Length, size > 0 ? size - 1 : 99));
        if (type.IsArray)
        {
            // A fixed size sets the length, otherwise two; the elements get size 0.
            Array array = Array.CreateInstance(type.GetElementType(), size > 0 ? size : 2);
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Value(type.GetElementType(), 0, ref seed), i);
            return array;
        }
        if (type.IsPrimitive)
            return Convert.ChangeType(type == typeof(bool) ? (object)true : seed % 100, type);
        // Other types are nested structures, created without a constructor and filled the same
        // way.
        return Fill(System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type), ref seed);
    }

    [Theory]
    [MemberData(nameof(Families))]
    public void EveryMessageOfAFamilyIsReadBackFieldForFieldAndDecodesAsItself(string family)
    {
        Type[] types = Messages().Where(families[family]).ToArray();
        Assert.NotEmpty(types);
        foreach (Type type in types)
        {
            int seed = 0;
            object sent = Fill(Activator.CreateInstance(type, true), ref seed);
            byte[] data = MySerializer.Serialize(sent);
            object read = MySerializer.Deserialize(data, type);
            // Equal JSON means equal field values.
            Assert.Equal(JsonSerializer.Serialize(sent, type, json), JsonSerializer.Serialize(read, type, json));
            // Serializing what was read must give back the same bytes.
            Assert.Equal(data, MySerializer.Serialize(read));
            // A frame of a base type decodes as its most specific class, so only types that
            // nothing derives from are checked.
            if (!Messages().Any(t => t.BaseType == type))
                Assert.IsType(type, MySerializer.Decode(data, type.Name.StartsWith("MSGC2S_") ? "MSGC2S_" : "MSGS2C_"));
        }
    }

    [Fact]
    public void FixedStringsTakeTheirSizeAndAreCutToFit()
    {
        ReturnClientIP msg = new ReturnClientIP();
        msg.pstrIP = "255.255.255.255.extra";
        byte[] data = MySerializer.Serialize(msg);
        // 16 bytes for the fixed string plus 2 more; the 21 characters are cut to 15.
        Assert.Equal(2 + 16, data.Length);
        Assert.Equal("255.255.255.255", MySerializer.Deserialize<ReturnClientIP>(data).pstrIP);
    }

    [Fact]
    public void ACountIsWrittenFromItsArrayAndAnUncountedArrayCarriesItsLength()
    {
        MSGC2S_MOYIN_AUTO_DECOMPOSITIOND counted = new MSGC2S_MOYIN_AUTO_DECOMPOSITIOND();
        counted.data = new uint[] { 7, 8, 9 };
        MSGC2S_MOYIN_AUTO_DECOMPOSITIOND back = MySerializer.Deserialize<MSGC2S_MOYIN_AUTO_DECOMPOSITIOND>(MySerializer.Serialize(counted));
        // sum was never set; the serializer writes it from the three elements.
        Assert.Equal(3, back.sum);
        Assert.Equal(new uint[] { 7, 8, 9 }, back.data);

        MSGC2S_ELESKILL_DECOMPOSE uncounted = new MSGC2S_ELESKILL_DECOMPOSE();
        uncounted.num = 5;
        uncounted.runeid = new uint[] { 1, 2 };
        MSGC2S_ELESKILL_DECOMPOSE read = MySerializer.Deserialize<MSGC2S_ELESKILL_DECOMPOSE>(MySerializer.Serialize(uncounted));
        // num is sent as given, not replaced by the array's length of 2.
        Assert.Equal(5, read.num);
        Assert.Equal(new uint[] { 1, 2 }, read.runeid);
    }

    [Fact]
    public void AFrameDecodesIntoTheMostSpecificClassOfItsDirection()
    {
        MSGS2C_OCCUPATION_MELEE_RANK rank = new MSGS2C_OCCUPATION_MELEE_RANK();
        rank.data = new MeleeRankInfo[1];
        Assert.IsType<MSGS2C_OCCUPATION_MELEE_RANK>(MySerializer.Decode(MySerializer.Serialize(rank), "MSGS2C_"));
        Assert.IsType<MSGS2C_MELEE>(MySerializer.Decode(MySerializer.Serialize(new MSGS2C_MELEE(99)), "MSGS2C_"));
        Assert.IsType<MSGC2S_MELEE_TRANSFER>(MySerializer.Decode(MySerializer.Serialize(new MSGC2S_MELEE_TRANSFER()), "MSGC2S_"));
        // This reply has no prefix in its name, yet it decodes under MSGS2C_.
        Assert.IsType<LoginReturnServerListCmd>(MySerializer.Decode(MySerializer.Serialize(new LoginReturnServerListCmd()), "MSGS2C_"));
    }
}
