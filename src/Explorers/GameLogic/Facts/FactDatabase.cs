/*
 * Static lookups over the registered FactSettings database; both return null when no such database
 * is registered. GetRandomFact gathers all matches in a pooled list and returns a random one of
 * them.
 */
using System;

using UnityEngine;

using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Pooling;

namespace Explorers.GameLogic.Facts
{
    public sealed class FactDatabase : AbstractGenericObjectDatabase<FactSettings>
    {
        public static FactSettings FindFact(Predicate<FactSettings> predicate)
        {
            if (RuntimeDatabaseManager.TryGetDatabase(out AbstractGenericObjectDatabase<FactSettings> database))
            {
                return database.FindFirst(predicate);
            }

            return null;
        }

        public static FactSettings GetRandomFact(Predicate<FactSettings> predicate)
        {
            if (RuntimeDatabaseManager.TryGetDatabase(out AbstractGenericObjectDatabase<FactSettings> database))
            {
                // The pooled list is released when the using block ends; the chosen element is
                // returned before that.
                using (var list = CachedList<FactSettings>.Get())
                {
                    database.FindAll(list, predicate);
                    return list.RandomElement();
                }
            }

            return null;
        }
    }
}
