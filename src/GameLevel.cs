/*
 * Data model of levels and their areas, with lookups used to resolve start areas. A GameArea
 * carries its own level string, which GetFullPath uses to build "level/area", plus a reference to
 * its parent GameLevel. GameLevelCollection matches full paths case-insensitively by scanning
 * every area of every level, while name lookups on levels and areas are exact and case-sensitive.
 * Lookups come in pairs: a Contains method that returns false and a Get method that throws
 * KeyNotFoundException on a miss. GameAreaLookupTable keeps areas in a Hashtable keyed by full
 * path.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg
{
    /// <summary>
    /// Represents a single area within a game level.
    /// </summary>
    public class GameArea
    {
        protected string _Name;
        protected string _Description;
        /// <summary>
        /// Kept separately from ParentLevel. GetFullPath uses this string, while
        /// ERGVariableStartArea later looks levels up by ParentLevel.Name, so a path only
        /// round-trips when the two are equal.
        /// </summary>
        protected string _Level;
        protected GameLevel _ParentLevel;

        public string Name
        {
            get { return _Name; }
        }

        public string Description
        {
            get { return _Description; }
        }

        public string Level
        {
            get { return _Level; }
        }

        public GameLevel ParentLevel
        {
            get { return _ParentLevel; }
        }

        public GameArea(string name, string description, string level, GameLevel parentLevel)
        {
            this._Name = name;
            this._Description = description;
            this._Level = level;
            this._ParentLevel = parentLevel;
        }

        /// <summary>
        /// Level "Town" and area "Gate" give "Town/Gate"; this is the key compared by
        /// GameLevelCollection's full-path lookups.
        /// </summary>
        public string GetFullPath()
        {
            return this._Level + "/" + this._Name;
        }
    }

    /// <summary>
    /// Represents the entire contents of a game level and its areas.
    /// </summary>
    public class GameLevel
    {
        protected string _Name;
        protected GameArea[] _Areas;

        public string Name
        {
            get { return _Name; }
        }

        public GameArea[] Areas
        {
            get { return this._Areas; }
            // Replacing the array is the only way to add areas; every slot must be non-null for
            // the name lookups, which dereference each entry.
            set { this._Areas = value; }
        }

        public GameLevel(string name)
        {
            this._Name = name;
            // Starts with no areas until Areas is replaced.
            this._Areas = new GameArea[0];
        }

        /// <summary>
        /// Returns the GameArea with the given name.
        /// </summary>
        /// <param name="name">The name of the area to return.</param>
        public GameArea GetAreaByName(string name)
        {
            // Returns the first area whose name matches exactly, case included.
            foreach (GameArea gArea in this._Areas)
            {
                if (gArea.Name == name)
                {
                    return gArea;
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException("Level '" + this._Name + "' does not contain an area called '" + name + "'.");
        }

        /// <summary>
        /// Returns whether the level contains the given area.
        /// </summary>
        /// <param name="name">The name of the area to check for.</param>
        public bool ContainsArea(string name)
        {
            foreach (GameArea gArea in this._Areas)
            {
                if (gArea.Name == name)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Area lookup by full-path key; keys compare with ordinary string equality, so unlike
    /// GetAreaByFullPath this lookup is case-sensitive.
    /// </summary>
    public class GameAreaLookupTable
    {
        protected System.Collections.Hashtable _Table;

        public System.Collections.Hashtable Table
        {
            get { return this._Table; }
            set { this._Table = value; }
        }

        public GameAreaLookupTable()
        {
            this._Table = new System.Collections.Hashtable();
        }

        public GameArea GetArea(string fullPath)
        {
            // Checking Contains first turns a missing key into KeyNotFoundException instead of a
            // null result; a value of another type stored under the key gives
            // InvalidCastException.
            if (this._Table.Contains(fullPath))
            {
                try
                {
                    return (GameArea)this._Table[fullPath];
                }
                catch (System.InvalidCastException)
                {
                    throw new System.InvalidCastException("The object referenced by key '" + fullPath + "' is not a game area. Invalid data was inserted into the lookup table.");
                }
            }
            else
            {
                throw new System.Collections.Generic.KeyNotFoundException("'" + fullPath + "' does not exist in the lookup table.");
            }
        }

        public bool Contains(string fullPath)
        {
            return this._Table.Contains(fullPath);
        }
    }

    public class GameLevelCollection
    {
        protected GameLevel[] _Levels;

        public GameLevel[] Levels
        {
            get { return this._Levels; }
            set { this._Levels = value; }
        }

        /// <summary>
        /// Slots start null and must be filled through Levels before any lookup, since each search
        /// dereferences every level it reaches.
        /// </summary>
        public GameLevelCollection(int numLevels)
        {
            this._Levels = new GameLevel[numLevels];
        }

        /// <summary>
        /// Exact, case-sensitive match on the level name; the first match wins.
        /// </summary>
        public GameLevel GetLevelByName(string name)
        {
            foreach (GameLevel gLevel in this._Levels)
            {
                if (gLevel.Name == name)
                {
                    return gLevel;
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException("Level collection does not contain a level called '" + name + "'.");
        }

        public bool ContainsLevel(string name)
        {
            foreach (GameLevel gLevel in this._Levels)
            {
                if (gLevel.Name == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans levels in array order and returns the first match, comparing lowercased strings:
        /// "town/GATE" finds the area whose path is "Town/Gate".
        /// </summary>
        public GameArea GetAreaByFullPath(string fullPath)
        {
            foreach (GameLevel gLevel in this._Levels)
            {
                foreach (GameArea gArea in gLevel.Areas)
                {
                    if (gArea.GetFullPath().ToLower() == fullPath.ToLower())
                    {
                        return gArea;
                    }
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException("Level collection does not contain an area with the full path '" + fullPath + "'.");
        }

        /// <summary>
        /// Same scan and comparison as GetAreaByFullPath, returning false where that method throws.
        /// </summary>
        public bool ContainsAreaByFullPath(string fullPath)
        {
            foreach (GameLevel gLevel in this._Levels)
            {
                foreach (GameArea gArea in gLevel.Areas)
                {
                    if (gArea.GetFullPath().ToLower() == fullPath.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
