using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Interfaces.Search;
using RALROZA.Model;
using RALROZA.Model.Interfaces.MetaContent;
using RALROZA.Model.Interfaces.Search;
using RALROZA.Model.Search;
using RALROZA.Search.Implementation;
using RALROZA.Search.Interfaces;
using RALROZA.Utility;
using RALROZA.Utility.Enums;
using RALROZA.Utility.Interfaces;

namespace RALROZA.Search.Implementation
{
    static partial class SimpleParser
    {
    }
}
