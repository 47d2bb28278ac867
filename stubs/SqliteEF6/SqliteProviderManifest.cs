// Stand-in for an EF6 SQLite provider's manifest: the store types this site's columns use.
using System.IO;
using System.Linq;
using System.Xml;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;

namespace SqliteEF6
{
    public class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string Types = @"<ProviderManifest Namespace=""SQLite"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest""><Types>
<Type Name=""integer"" PrimitiveTypeKind=""Int32"" /><Type Name=""bit"" PrimitiveTypeKind=""Boolean"" />
<Type Name=""text"" PrimitiveTypeKind=""String""><FacetDescriptions><MaxLength Minimum=""1"" Maximum=""2147483647"" DefaultValue=""2147483647"" Constant=""false"" />
<Unicode DefaultValue=""true"" Constant=""true"" /><FixedLength DefaultValue=""false"" Constant=""true"" /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public SqliteProviderManifest() : base(XmlReader.Create(new StringReader(Types)))
        {
        }
        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return Convert(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            // Kinds other than Int32, Boolean and String have no store type and make First throw,
            // where a full provider maps them.
            return Convert(GetStoreTypes().First(t => t.PrimitiveTypeKind == kind));
        }
        private static TypeUsage Convert(PrimitiveType type)
        {
            return type.PrimitiveTypeKind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(type, true, false) : TypeUsage.CreateDefaultTypeUsage(type);
        }
        protected override XmlReader GetDbInformation(string informationType)
        {
            // Returns no schema information; a full EF provider returns its store schema
            // definition and mapping here.
            return null;
        }
        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }
        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }
    }
}
