/*
 * Fixed-size array of variables with case-insensitive lookup by category and name. Slots start
 * null and are filled through Variables; both lookups read every slot up to a match, so all must
 * be filled first.
 */
namespace GarvoVo.RaltaLor.CDGameDotErg
{
    /// <summary>
    /// A collection of game.erg variables
    /// </summary>
    public class ERGVariableCollection
    {
        protected ERGVariable[] _Variables;

        public ERGVariable[] Variables
        {
            get { return this._Variables; }
            set { this._Variables = value; }
        }

        public ERGVariableCollection(int numVariables)
        {
            this._Variables = new ERGVariable[numVariables];
        }

        /// <summary>
        /// Returns the first match, so a duplicate category and name pair resolves to the lower
        /// index; a miss throws KeyNotFoundException.
        /// </summary>
        public int GetIndexFromName(string category, string variableName)
        {
            for (int i = 0; i <= this._Variables.GetUpperBound(0); i++)
            {
                if (this._Variables[i].Category.ToLower() == category.ToLower()
                    && this._Variables[i].Name.ToLower() == variableName.ToLower())
                {
                    return i;
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException("Variable collection does not contain '" + category + "' \\ '" + variableName + "'.");
        }

        /// <summary>
        /// Same comparison as GetIndexFromName, for testing before a call that would throw.
        /// </summary>
        public bool ContainsVariable(string category, string variableName)
        {
            foreach (ERGVariable eVar in this._Variables)
            {
                if (eVar.Category.ToLower() == category.ToLower()
                    && eVar.Name.ToLower() == variableName.ToLower())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
