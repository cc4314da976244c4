// The flight set up from the settings, and the terrain, through level 2 as the Player builds it.
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightSetupTests
{
    [Fact]
    public void FlightIsSetUpFromTheSettings()
    {
        // All six choices are set, so every prefab name and value asserted below follows from this
        // one combination. Changing any argument changes what must be expected.
        using (var w = Flight.Start(aircraft: 2, livery: 1, scenery: 1, weather: 2, clouds: 1, quality: 4))
        {
            GameObject plane = Flight.Aircraft();
            // Unity names an instantiated prefab with a (Clone) suffix, so this checks which
            // aircraft prefab the choices spawned.
            Assert.Equal("NEWC337HMilitary(Clone)", plane.name);
            Assert.NotNull(GameObject.Find("CloudyDusk(Clone)"));
            Assert.NotNull(GameObject.Find("Airport1A(Clone)"));
            // The message argument prints the actual position when the 0.5 unit tolerance is
            // missed.
            Assert.True(Vector3.Distance(new Vector3(247, 0, 110), plane.transform.position) < 0.5f, plane.transform.position.ToString());
            // The last argument is a precision, so the yaw must round to 14.0 at one decimal
            // place.
            Assert.Equal(14f, plane.transform.eulerAngles.y, 1);
            Assert.Equal(6.5f, World.Get<Projector>("BlobShadow").orthographicSize);
            var light = World.Get<Light>("Light");
            Assert.Equal(LightShadows.Hard, light.shadows);
            Assert.Equal(0.5137f, light.color.r, 3);
            Assert.True(RenderSettings.fog);
            Assert.True(World.Get<GlowEffect>("CameraMain").enabled);
            // The main camera's fog colour must equal the scene fog colour that the chosen weather
            // sets.
            Assert.Equal(RenderSettings.fogColor, World.Get<GlobalFog>("CameraMain").globalFogColor);
            var materials = plane.GetComponent<AircraftMaterials>();
            Assert.Equal(new Color(0, 0, 0, 0), materials.aircraftMaterialsList[0].GetColor("_RimColor"));
            // The tail camera is a child of the aircraft, which is why its local position below
            // stays fixed while the aircraft moves.
            Assert.Same(plane.transform, World.Get<Camera>("CameraTail").transform.parent);
            // placed at its pose while the aircraft stood at the origin facing north, then carried along
            Assert.Equal(new Vector3(-3f, 3.2f, -4.2f), World.Get<Camera>("CameraTail").transform.localPosition);
            Assert.Equal(800f, World.Get<GameMenuLeft>("GameMenuLeft").startingHeight);
            // A simulated minute of flight must pass without any exception being logged. This
            // catches faults that show only after start-up.
            w.Seconds(60);
            w.NoExceptions();
            Assert.True(w.Shows("Mission") && w.Shows("Free Flight"));
            Assert.True(w.ButtonsOf<GameMenuLeft>().Count > 0 && w.ButtonsOf<GameMenuRight>().Count > 0);
        }
    }

    [Fact]
    public void StartingInTheAirLowersTheWorldAndTheAircraftIsAlreadyFlying()
    {
        using (var w = Flight.Start(startingPoint: 1))
        {
            // Starting in the air lowers the scenery instead of raising the aircraft: both an
            // airport and a terrain tile sit at y = -1000.
            Assert.Equal(-1000f, GameObject.Find("Airport0A(Clone)").transform.position.y);
            Assert.Equal(-1000f, GameObject.Find("TerrainTile4").transform.position.y);
            Assert.Equal(1500f, World.Get<GameMenuLeft>("GameMenuLeft").heightAdjustment);
            Vector3 before = Flight.Aircraft().transform.position;
            w.Frames(10);
            // Moving more than 2 units in 10 frames shows the aircraft had speed from the first
            // frame instead of starting at rest.
            Assert.True(Vector3.Distance(before, Flight.Aircraft().transform.position) > 2);
            w.NoExceptions();
        }
    }

    [Fact]
    public void WithoutGameSettingsTheInspectorValuesAreUsed()
    {
        // Level 2 is loaded straight away, without the menus, so the scene's own values decide the
        // aircraft, dome and effects.
        using (var w = new World(level: 2))
        {
            w.Frames(2);
            Assert.Equal("NEWC185FYellow(Clone)", Flight.Aircraft().name);
            Assert.NotNull(GameObject.Find("SunnyDusk(Clone)"));
            Assert.True(RenderSettings.fog);
            Assert.False(World.Get<GlowEffect>("CameraMain").enabled);
            Assert.Equal(LightShadows.None, World.Get<Light>("Light").shadows);
            // Without a chosen starting point, the aircraft stays within 0.5 units of the origin.
            Assert.True(Flight.Aircraft().transform.position.magnitude < 0.5f);
            w.Seconds(5);
            w.NoExceptions();
        }
    }

    [Fact]
    public void DomeAndLightFollowThePackedWeatherIndex()
    {
        using (var w = Flight.Start(weather: 1, clouds: 0, quality: 1))
        {
            Assert.NotNull(GameObject.Find("SunnyNoon(Clone)"));
            // With these settings no sun lens flare exists in the scene, and both scene fog and
            // the camera fog are off.
            Assert.Null(GameObject.Find("LensFlareSUN"));
            Assert.Equal(1.09f, World.Get<Light>("Light").intensity);
            Assert.False(RenderSettings.fog);
            Assert.False(World.Get<GlobalFog>("CameraMain").enabled);
        }
        using (var w = Flight.Start(weather: 0, clouds: 1))
        {
            // Weather 0 with clouds 1 gives the same dome as weather 2 with clouds 1 in the first
            // fact, and this time the sun flare is present.
            GameObject dome = GameObject.Find("CloudyDusk(Clone)");
            Assert.NotNull(dome);
            Assert.NotNull(GameObject.Find("LensFlareSUN"));
            Assert.Equal(new Color(0.7725f, 0.447f, 0.709f, 0.5f), World.Get<Light>("Light").color);
            Assert.Equal(RenderSettings.fogColor, World.Get<GlobalFog>("CameraMain").globalFogColor);
            Assert.Equal(RenderSettings.fogColor, World.Get<GlobalFog>("CameraVC").globalFogColor);
        }
    }

    [Fact]
    public void EveryTerrainTileIsBuiltFromThePattern()
    {
        using (var w = Flight.Start(scenery: 2))
        {
            var setter = World.Get<PatternSetter>("PatternSetter");
            var structure = GameObject.Find("ScenarioSettingsC(Clone)").GetComponent<SceneryStructure>();
            foreach (GameObject tile in setter.terrain)
            {
                var gen = tile.GetComponent<TerrainGenerator>();
                // The grid is 12 by 12, and a tile's materials run row by row. Cell (x, y) uses
                // material x * 12 + y, so cell (1, 2) is material 14.
                for (int x = 0; x < 12; x++)
                    for (int y = 0; y < 12; y++)
                    {
                        int v = setter.terrainGrid[x, y];
                        // Positive grid values index the base textures directly, and negative ones
                        // index the extra textures as -v - 1. So -1 maps to extraTextures[0] and
                        // -3 to extraTextures[2].
                        Texture expected = v > 0 ? structure.baseTextures[v] : structure.extraTextures[-v - 1];
                        Assert.Same(expected, tile.renderer.materials[x * 12 + y].mainTexture);
                    }
                Assert.Equal(1, gen.patternType);   // scenery C always takes the big shape
                // Each tile ends with exactly one placed mountain, parented to the tile so it
                // moves with it.
                Assert.Single(gen.placedMountains.Cast<GameObject>());
                Assert.Same(tile.transform, ((GameObject)gen.placedMountains[0]).transform.parent);
            }
            // turned off and on, a tile shows its cells again
            Material cell = setter.terrain[0].renderer.materials[0];
            cell.mainTexture = null;
            // resetTerrainTextures must reassign the cell textures, since the cleared cell comes
            // back non-null.
            Flight.Manager().resetTerrainTextures();
            Assert.NotNull(cell.mainTexture);
        }
    }

    [Fact]
    public void TerrainGeneratorPlacesEachMountainAtItsCellWithItsTurnAndTexture()
    {
        using (var w = Flight.Start())
        {
            var tile = GameObject.Find("TerrainTile0");
            var gen = tile.GetComponent<TerrainGenerator>();
            var structure = GameObject.Find("ScenarioSettingsA(Clone)").GetComponent<SceneryStructure>();
            var grid = new int[12, 12];
            grid[0, 0] = 2; grid[0, 1] = -3;
            // The row {3, 5, 4} is read as cell (3, 5) and object 4. The asserts expect
            // smallObjects[4] placed 300 and 500 units from the tile, which is 100 units per cell.
            var coordinates = new System.Collections.ArrayList { new int[,] { { 3, 5, 4 } } };
            var shapes = new System.Collections.ArrayList { new int[,] { { 0, 2 }, { 1, 1 } } };
            // Hand-made pattern data replaces what was generated, so only these two cells and this
            // one mountain are checked.
            gen.setPatternData(grid, coordinates, 1, 0, shapes, new System.Collections.ArrayList { 3 }, new System.Collections.ArrayList());
            gen.applyMountainConfiguration();
            // grid[0,0] = 2 gives baseTextures[2], and grid[0,1] = -3 gives extraTextures[-(-3) -
            // 1], which is extraTextures[2].
            Assert.Same(structure.baseTextures[2], gen.cellTextures[0]);
            Assert.Same(structure.extraTextures[2], gen.cellTextures[1]);
            var mountain = (GameObject)gen.placedMountains[0];
            Assert.StartsWith(structure.smallObjects[4].name, mountain.name);
            Assert.Equal(tile.transform.position + new Vector3(300, 0, 500), mountain.transform.position);
            // With precision 1, the mountain's yaw must be 270.0 degrees to one decimal place.
            Assert.Equal(270f, mountain.transform.eulerAngles.y, 1);
            Assert.Same(structure.objectTextures[1], mountain.renderer.material.mainTexture);
        }
    }

    [Fact]
    public void PatternPlacementRejectsShapesOffTheGridOrOnTakenCells()
    {
        using (var w = Flight.Start())
        {
            var setter = World.Get<PatternSetter>("PatternSetter");
            // fields grow until they and the mountains cover 85% of the grid, unless the iteration limit stops them
            int occupied = setter.mountainGrid.Cast<int>().Count(c => c != 0);
            // 85% of the 144 cells is 122.4, so at least 123 cells must be non-zero unless
            // tempCounter ran past maxIterations.
            Assert.True(setter.tempCounter > setter.maxIterations || occupied >= 0.85 * 144, "covered " + occupied);
            // Clearing the grid makes the three placements below independent of what generation
            // left behind.
            setter.mountainGrid = new int[12, 12];
            int placed = setter.mountainCoordinates.Count;
            var shape = new int[,] { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } };
            // A 3 by 3 shape starting at index 10 needs indices 10 to 12. Index 12 lies outside
            // the 0 to 11 range, so the shape is refused.
            Assert.False(setter.checkPlacement(shape, 10, 0, 0, 0));
            Assert.True(setter.checkPlacement(shape, 0, 0, 0, 0));
            // Cell (2, 2) was covered by the shape just placed at (0, 0), which spans indices 0 to
            // 2 on both axes. So an accepted placement writes itself into mountainGrid.
            Assert.False(setter.checkPlacement(shape, 2, 2, 0, 0));
            // Only the accepted placement is recorded; the two refused calls add nothing to
            // mountainCoordinates.
            Assert.Equal(placed + 1, setter.mountainCoordinates.Count);
        }
    }

    [Fact]
    public void TheTerrainShifterKeepsTilesUnderTheAircraft()
    {
        using (var w = Flight.Start())
        {
            var tile = GameObject.Find("TerrainTile0");
            var airport = GameObject.Find("Airport0A(Clone)");
            Vector3 tileBefore = tile.transform.position, airportBefore = airport.transform.position;
            // A bare probe object takes the aircraft's place, so the tracked position can be set
            // directly.
            World.Get<TerrainShifter>("TerrainShifter").aircraft = new GameObject("probe");
            GameObject.Find("probe").transform.position = new Vector3(1900, 0, 0);
            w.Frames(1);
            // With the probe at x = 1900, one frame moves the tile 3600 units along x. The airport
            // stays where it was.
            Assert.Equal(tileBefore + new Vector3(3600, 0, 0), tile.transform.position);
            Assert.Equal(airportBefore, airport.transform.position);
        }
    }
}
