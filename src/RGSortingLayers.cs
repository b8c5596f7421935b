/*
 * Exposes the project's sorting layers as static SortingLayer values, each built from a layer name
 * and a number and held in a private read-only list. Each named property returns a fixed position
 * in that list, so the list order must match the property indices.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// This is a type safe wrapper for Sorting-layers.
    /// </summary>
    public sealed class RGSortingLayers
    {
        private const string _tsInternal = "1.2.2-Unity5";

        private RGSortingLayers()
        {
            // Nothing to see here.
        }

        public static SortingLayer Default
        {
            get { return __all[0]; }
        }

        public static SortingLayer BallTargetMarker
        {
            get { return __all[1]; }
        }

        public static SortingLayer ReturnAID
        {
            get { return __all[2]; }
        }

        public static SortingLayer PowerBar
        {
            get { return __all[3]; }
        }

        public static SortingLayer GoldenBallParticles
        {
            get { return __all[4]; }
        }

        /// <summary>
        /// Properties select by list position, not by the number passed to each SortingLayer:
        /// BallTargetMarker is position 1 even though its entry carries a much larger number, and
        /// only Default is built with 0.
        /// </summary>
        private static IList<SortingLayer> __all = new ReadOnlyCollection<SortingLayer>(new []
        {
            new SortingLayer("Default", 0),
            new SortingLayer("BallTargetMarker", 84795291),
            new SortingLayer("ReturnAID", 2094245701),
            new SortingLayer("PowerBar", 408387857),
            new SortingLayer("GoldenBallParticles", 184536973),
        });

        /// <summary>
        /// Returns all sorting-layers.
        /// </summary>
        public static IList<SortingLayer> All
        {
            // Returns the shared read-only list with all five layers in position order.
            get { return __all; }
        }
    }
} // End of auto-generated TypeSafe code.
