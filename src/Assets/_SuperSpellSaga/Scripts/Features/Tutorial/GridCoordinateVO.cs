/*
 * Holds an integer grid cell and supplies Manhattan distance, adjacency, subtraction, a packed
 * integer form and value equality. ToHash and FromHash pack the pair as X*100+Y. GetHashCode and
 * the nested Comparer both use X*1000+Y, so the packed form and the hash code are different
 * numbers for the same cell. The nested Serializer stores the pair as two Int32 values for binary
 * persistence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial
{
    [Serializable]
    public class GridCoordinateVO : IEquatable<GridCoordinateVO>
    {
        public int X;
        public int Y;
        
        /// <summary>
        /// Parameterless constructor used by CreateFromHash and the Serializer, which fill X and Y
        /// afterwards.
        /// </summary>
        public GridCoordinateVO() { }

        public GridCoordinateVO( int x, int y )
        {
            X = x;
            Y = y;
        }

        public static GridCoordinateVO operator -( GridCoordinateVO coordA, GridCoordinateVO coordB )
        {
            return new GridCoordinateVO( coordA.X - coordB.X, coordA.Y - coordB.Y );
        }

        public static GridCoordinateVO CreateFromHash( int hash )
        {
            GridCoordinateVO result = new GridCoordinateVO();
            
            result.FromHash( hash );

            return result;
        }

        /// <summary>
        /// Manhattan distance: (1,2) to (4,0) gives 3 + 2 = 5.
        /// </summary>
        public int DistanceTo( GridCoordinateVO coordinate )
        {
            return Mathf.Abs( coordinate.X - X ) + Mathf.Abs( coordinate.Y - Y );
        }

        /// <summary>
        /// True only for one orthogonal step: a diagonal neighbour sums to 2 and the same cell sums
        /// to 0.
        /// </summary>
        public bool IsAdjacent( GridCoordinateVO coordinate )
        {
            int x = Mathf.Abs( coordinate.X - X );
            int y = Mathf.Abs( coordinate.Y - Y );
            
            return x + y == 1;
        }
        
        public override string ToString()
        {
            return $"({X}/{Y})";
        }

        /// <summary>
        /// FromHash reverses this only when X is non-negative and Y lies in 0..99. For example,
        /// (3,7) packs to 307 and unpacks as Y = 307 % 100 = 7, X = (307 - 7) / 100 = 3.
        /// </summary>
        public int ToHash()
        {
            return ( X * 100 ) + Y;
        }

        public void FromHash( int hash )
        {
            X = GetXFromHash( hash );
            Y = GetYFromHash( hash );
        }

        public bool Equals( GridCoordinateVO other )
        {
            return other != null && X == other.X && Y == other.Y;
        }

        public override bool Equals( object obj )
        {
            return Equals( obj as GridCoordinateVO );
        }

        /// <summary>
        /// Matches Comparer.GetHashCode, so both give equal cells the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ( X * 1000 ) + Y;
        }

        private int GetYFromHash( int hash )
        {
            return hash % 100;
        }
        
        private int GetXFromHash( int hash )
        {
            return ( hash - GetYFromHash( hash ) ) / 100;
        }        
        
        public class Serializer : ISerializer<GridCoordinateVO>
        {
            /// <summary>
            /// X is written before Y, and Deserialize reads them in that same order.
            /// </summary>
            public void Serialize( BinaryWriter writer, GridCoordinateVO value )
            {
                writer.Write( value.X );
                writer.Write( value.Y );
            }

            public GridCoordinateVO Deserialize( BinaryReader reader )
            {
                return new GridCoordinateVO()
                {
                    X = reader.ReadInt32(),
                    Y = reader.ReadInt32(),
                };
            }
        }

        public class Comparer : IEqualityComparer<GridCoordinateVO>
        {
            public bool Equals( GridCoordinateVO x, GridCoordinateVO y )
            {
                return x.X == y.X && x.Y == y.Y;
            }

            public int GetHashCode( GridCoordinateVO obj )
            {
                return ( obj.X * 1000 ) + obj.Y;
            }
        }
    }
}
