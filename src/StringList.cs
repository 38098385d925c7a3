/*
 * Unity asset holding an editable word list, shown a hundred per inspector page, that supplies the
 * compression dictionary.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace RalneRex
{
    [CreateAssetMenu]
    public class StringList : ScriptableObject
    {
        [ListDrawerSettings(NumberOfItemsPerPage = 100)]
        public List<string> strings;
    }
}
