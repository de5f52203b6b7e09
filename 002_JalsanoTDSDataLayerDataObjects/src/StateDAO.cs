using System;
using System.Collections.Generic;
using System.Linq;

using Jalsano.TDS.BusinessObjects;
using Jalsano.Framework;
using System.Data.SqlClient;
using System.Data.Common;

namespace Jalsano.TDS.DataLayer.DataObjects
{
    /// <summary>
    /// Provides methods to perform CRUD operations on state data
    /// </summary>
    public abstract class StateDAO
    {
        /// <summary>
        /// Implemented per database; the protected overload below does the row mapping from
        /// whatever reader the implementation obtains.
        /// </summary>
        public abstract List<State> GetStates();

        /// <summary>
        /// Gets all the fields from the given reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The list of states.</returns>
        protected virtual List<State> GetStates(DbDataReader reader)
        {
            List<State> states = new List<State>();

            // A null reader gives an empty list, never null.
            if (reader != null)
            {
                while (reader.Read())
                {
                    states.Add(GetStateDetailFromReader(reader));
                }
            }
            return states;
        }

        /// <summary>
        /// Gets the details of the state from the reader
        /// </summary>
        /// <param name="reader">Database reader</param>
        /// <returns>The State.</returns>
        protected virtual State GetStateDetailFromReader(DbDataReader reader)
        {
            // STATEID must be convertible to an integer; a DBNull there makes Convert.ToInt32
            // throw, while DBNull names become empty strings.
            State state = new State()
            {
                StateID = Convert.ToInt32(reader["STATEID"]),
                StateName = Convert.ToString(reader["STATENAME"]),
                EPayStateName = Convert.ToString(reader["EPAYSTATE"])
            };

            return state;
        }
    }
}
