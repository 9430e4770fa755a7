/*
 * One node in a tree of preprocessed query parts. It holds its tokens with their types, its child
 * groups, the ids of hit documents, not and community flags, and two result tokens.
 */
using Common.Utility;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    public class PreProcessGroup
    {
        public List<KeyValuePair<IComplexToken, TOKENTYPE>> PreProcesssedTokens { get; set; }
        public List<PreProcessGroup> Groups { get; set; }
        public HashSet<int> HitDocs { get; set; }
        public bool IsNot { get; set; }
        public bool IsCommunity { get; set; }
        public IComplexToken? GroupResultToken { get; set; }
        public IComplexToken? CommunityResultToken { get; set; }

        public PreProcessGroup()
        {
            // The result tokens are left null here; GetHitsForQuery counts a null result as no
            // hits.
            PreProcesssedTokens = new();
            Groups = new();
            IsNot = false;
            HitDocs = new();
        }
    }
}
