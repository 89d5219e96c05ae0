using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Xunit;

namespace PlatformHack.Tests
{
    /// <summary>
    /// The collision, field-of-view and particle rules that play rests on, without a window.
    /// </summary>
    public class GeometryTests
    {
        [Fact]
        public void TilesAndLinesAreFoundWhereThePointsLie()
        {
            // a point in the right half of a tile is still in that tile
            Assert.Equal(new Vector2(0, 0), Collision.getTileCoord(new Vector2(40, 30), null));

            // a level line crosses every tile between its ends
            List<Vector2> tiles = Collision.getLineTileList(new Vector2(10, 30), new Vector2(300, 30), null);
            Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0), new Vector2(4, 0) }, tiles);

            // a line of sight from a point to itself ends
            Vector2 los = Vector2.Zero;
            Task<bool> sight = Task.Run(() => new Collision(null).getLOS(new Vector2(5, 5), new Vector2(5, 5), ref los));
            Assert.True(sight.Wait(5000) && sight.Result);
        }

        [Fact]
        public void OverlapTestsStayInsideTheRectangle()
        {
            // a bullet whose centre is inside an enemy hits it
            Assert.True(new Circle(new Vector2(50, 50), 10).Intersects(new Rectangle(0, 0, 100, 100)));

            // a beam running past the right and bottom edges reads only the rectangle's own pixels
            CollisionBeam beam = new CollisionBeam(new Vector2(0, 0), new Vector2(20, 20));
            beam.beamCoords.Add(new Vector2(10, 0));
            Color[] pixels = new Color[100];
            pixels[10] = Color.White;
            Assert.False(Collision.IntersectPixelBeam(beam, new Rectangle(0, 0, 10, 10), pixels));

            Assert.Equal(Vector2.Zero, Helper.reduceVector(new Vector2(0.2f, -0.3f)));
        }

        [Fact]
        public void FieldOfViewReachesPastManySeparateWalls()
        {
            // the viewer at (1, 0) sees a row of three walls three rows down, and the open
            // column to its left
            Tile[,] tiles = new Tile[4, 5];
            for (int y = 0; y < 4; y++)
                for (int x = 0; x < 5; x++)
                    tiles[y, x] = new Tile(null, y == 3 && x >= 2 ? TileCollision.Impassable : TileCollision.Passable);
            FogOfWar fog = new FogOfWar(tiles, 4, 5);

            Assert.True(fog.updateMazeFog(1, 0));
            Assert.Equal('.', fog.mazeFog[3, 4]);
            Assert.Equal('.', fog.mazeFog[1, 0]);
        }

        [Fact]
        public void AReusedParticleTakesItsNewVelocity()
        {
            Dictionary<string, Curve> curves = new Dictionary<string, Curve> { { "sin", new Curve() }, { "cos", new Curve() }, { "ran", new Curve() } };
            VectorParticle particle = new VectorParticle();
            particle.Initialize(Vector2.Zero, new List<Vector2> { new Vector2(100, 0) }, new List<Vector2>(), 1, 1, 0, VectorParticle.ParticleType.Normal, curves);
            particle.Update(0.1f);

            particle.Initialize(Vector2.Zero, new List<Vector2> { new Vector2(0, 100) }, new List<Vector2>(), 1, 1, 0, VectorParticle.ParticleType.Normal, curves);
            particle.Update(0.1f);
            Assert.Equal(new Vector2(0, 10), particle.Velocity);
        }
    }
}
