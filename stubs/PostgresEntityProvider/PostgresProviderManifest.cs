// Stand-in EF6 provider for PostgreSQL: the provider manifest, the store types the model's SSDL uses
// and the EDM type each one stands for.
using System;
using System.IO;
using System.Linq;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace PostgresEntityProvider
{
    public class PostgresProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "15";

        private const string Manifest = @"<ProviderManifest Namespace=""Npgsql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
  <Types>
    <Type Name=""int2"" PrimitiveTypeKind=""Int16"" />
    <Type Name=""int4"" PrimitiveTypeKind=""Int32"" />
    <Type Name=""bool"" PrimitiveTypeKind=""Boolean"" />
    <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision DefaultValue=""6"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""uuid"" PrimitiveTypeKind=""Guid"" />
    <Type Name=""text"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public PostgresProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return Usage(StoreTypeNameToEdmPrimitiveType[storeType.EdmType.Name]);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // The edm type's facets are ignored, so strings with any length map to text; Npgsql's
            // manifest picks varchar for bounded lengths.
            return Usage(GetStoreTypes().Single(t => t.PrimitiveTypeKind == ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind));
        }

        private static TypeUsage Usage(PrimitiveType type)
        {
            return type.PrimitiveTypeKind == PrimitiveTypeKind.String
                ? TypeUsage.CreateStringTypeUsage(type, true, false)
                : TypeUsage.CreateDefaultTypeUsage(type);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every request here, whereas Npgsql returns schema definition and mapping
            // readers.
            throw new NotSupportedException(informationType);
        }
    }
}
