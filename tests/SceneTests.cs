using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Entering a region, the scene's ground, and the summons the server places and moves.</summary>
public class SceneTests
{
    /// <summary>The ground height of cell (i, j) of data/scenes/1.xml: 1 + 0.1 i + 0.05 j.</summary>
    static float Ground1(int i, int j)
    {
        return 1f + 0.1f * i + 0.05f * j;
    }

    static void Near(float expected, float actual)
    {
        Assert.True(Math.Abs(expected - actual) < 0.001f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void EnteringARegionPutsThePlayerOnItsMapAtTheGroundHeight()
    {
        using (Game game = new Game())
        {
            // The server's enter: map 1 at (10, 10). A player stands 0.7 + 0.13 above the ground (ShapObject.SetCurPos).
            Assert.Equal(1u, SceneManager.CurMapID);
            Assert.Equal(ClientSceneType.SCENE_MAP, SceneManager.CurClientSceneType);
            Assert.Equal(20, SceneManager.CurSceneInfo.SceneWidth);
            Assert.True(SceneManager.CurSceneInfo.bInit);
            MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
            Assert.Equal(1, player.MapID);
            Vector3 pos = player.transform.position;
            Near(10f, pos.x);
            Near(10f, pos.z);
            Near(Ground1(10, 10) + 0.83f, pos.y);
            Near(Ground1(12, 8), SceneManager.CurSceneInfo.GetNPCByID(1).y);
            Portal portal = UnitySingleton<ObjectManager>.Instance.Portals.Single();
            Assert.Equal(2, SceneManager.CurSceneInfo.GetPortalByID(1).TargetMapID);
            Near(Ground1(18, 18), portal.transform.position.y);

            // To map 2 (data/scenes/2.xml, ground 5 everywhere), of the usage the message names.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":2,\"nMapResID\":2,\"nRegionID\":7,\"fX\":3,\"fZ\":4,\"usage\":1}");
            game.Until(() => SceneManager.CurMapID == 2);
            Assert.Same(player, UnitySingleton<PlayerManager>.Instance.MainPlayer);
            Assert.Equal(2, player.MapID);
            Assert.Equal(7, player.RegionID);
            Assert.Equal(ServerSceneType.REGIONAI_TYPE_SINGLE, SceneManager.CurServerSceneType);
            pos = player.transform.position;
            Near(3f, pos.x);
            Near(4f, pos.z);
            Near(5.83f, pos.y);
            Assert.Equal(10, SceneManager.CurSceneInfo.SceneWidth);
            Near(5f, UnitySingleton<ObjectManager>.Instance.Portals.Single().transform.position.y);

            // A map without scene data: flat ground at 0.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":9,\"nMapResID\":9,\"fX\":1,\"fZ\":1}");
            game.Until(() => SceneManager.CurMapID == 9);
            Near(0.83f, player.transform.position.y);
        }
    }

    [Fact]
    public void ASummonAppearsWithItsDataAndWalksToTheMovePoint()
    {
        byte[] data = new BinarySerializer().WriteInt(12).WriteULong(800).WriteULong(1000).WriteInt(1).WriteUInt(4242).ToArray();
        string add = "MSGS2C_ADDSUMMON {\"dwID\":5,\"szOrgName\":\"Wolf\",\"fX\":4,\"fZ\":6,\"dir\":90,\"data\":\"" + Convert.ToBase64String(data) + "\"}";
        using (Game game = new Game(add))
        {
            ObjectManager objects = UnitySingleton<ObjectManager>.Instance;
            Summon summon = null;
            game.Until(() => (summon = objects.GetObject<Summon>(5)) != null);
            Assert.Equal(12, summon.byLevel);
            Assert.Equal(800ul, summon.wHp);
            Assert.Equal(1000ul, summon.maxHp);
            Assert.Equal(1, summon.MasterType);
            Assert.Equal(4242u, summon.MasterID);
            Assert.True(summon.IsAlive);
            Assert.Equal(ObjectType.TYPE_SUMMON, summon.Type);
            Vector3 pos = summon.transform.position;
            Near(4f, pos.x);
            Near(6f, pos.z);
            Near(Ground1(4, 6) + 0.13f, pos.y);
            // Its head shows the monster's name from the string table, its level and HP.
            Transform head = summon.transform.Find("HeadUI");
            Assert.Equal("Grey Wolf", head.Find("Name").GetComponent<UILabel>().text);
            Assert.Equal("12", head.Find("Level").GetComponent<UILabel>().text);
            Assert.Equal(0.8f, head.Find("HP").GetComponent<UISlider>().value);

            // The server moves it from where it is to (9, 6): it walks there at its speed, on the ground.
            game.Server.SendLine("MSGS2C_SUMMONMOVE {\"dwID\":5,\"fStartX\":4,\"fStartZ\":6,\"fEndX\":9,\"fEndZ\":6}");
            game.Until(() => summon.transform.position.x > 4.5f);
            Assert.True(summon.transform.position.x < 8.5f, "walks, does not jump");
            Near(Ground1(Mathf.FloorToInt(summon.transform.position.x), 6), summon.transform.position.y);
            game.Until(() => !summon.bAutoMove);
            pos = summon.transform.position;
            Near(9f, pos.x);
            Near(6f, pos.z);
            Near(Ground1(9, 6), pos.y);

            // A move whose start is far from where it stands puts it at the start first.
            game.Server.SendLine("MSGS2C_SUMMONMOVE {\"dwID\":5,\"fStartX\":2,\"fStartZ\":2,\"fEndX\":2,\"fEndZ\":5}");
            game.Until(() => summon.transform.position.x < 2.5f);
            game.Until(() => !summon.bAutoMove);
            Near(2f, summon.transform.position.x);
            Near(5f, summon.transform.position.z);

            // A new map takes the summons away.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":2,\"nMapResID\":2,\"fX\":3,\"fZ\":4}");
            game.Until(() => objects.GetObject(5) == null);
        }
    }
}
