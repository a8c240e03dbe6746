/*
 * Round-trips entities, entity definitions and hierarchical data sources through the client's
 * mappers. Each test reads a resource with Hub.Read, maps it to the model, checks the values, then
 * maps it back and checks the values and links. Links inside the resources point under Hub.Base,
 * and ids and names are expected to come from their last path segment. The back-mapped URIs are
 * expected to match the route templates Hub serves at /api.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models.EntityExtensions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Resources.Base;
using Newtonsoft.Json.Linq;
using Xunit;
using EntityResource = Dortenex.M.Sdk.Resources.Base.EntityResource;
using EntityDefinitionResource = Dortenex.M.Sdk.Resources.Base.EntityDefinitionResource;
using DataSourceResource = Dortenex.M.Sdk.Resources.Base.DataSourceResource;

namespace WebClient.Tests
{
    public class MapperTests
    {
        /// <summary>
        /// Culture used for the multilingual values and labels below.
        /// </summary>
        private static readonly CultureInfo Dutch = new CultureInfo("nl-BE");

        [Fact]
        public async Task Entity_WithPropertiesRelationsAndCultures_MapsToTheModelAndBack()
        {
            var client = Hub.Client();
            // Title holds one value per culture, Size is a bare number, and Color is an object
            // with an identifier. ProductToAsset lists child links, and CategoryToProduct holds a
            // single parent link.
            var resource = Hub.Read<EntityResource>("{'id':5,'identifier':'p5','cultures':['en-US','nl-BE'],"
                + "'entitydefinition':" + Hub.Link("entitydefinitions/M.Product") + ",'created_by':" + Hub.Link("entities/1") + ",'created_on':'2024-01-02T03:04:05Z',"
                + "'properties':{'Title':{'en-US':'Red','nl-BE':'Rood'},'Size':3,'Color':{'identifier':'red'}},"
                + "'relations':{'ProductToAsset':{'children':[" + Hub.Link("entities/7") + "," + Hub.Link("entities/8") + "]},"
                + "'CategoryToProduct':{'parent':" + Hub.Link("entities/2") + "}}}");
            // The schema tells the mapper how to read each member. ProductToAsset, OneToMany with
            // role Parent, is expected as IParentToManyChildrenRelation. CategoryToProduct,
            // OneToOne with role Child, is expected as IChildToOneParentRelation.
            var schema = Hub.Read<MinimalSchema>("{'definition_name':'M.Product','properties':["
                + "{'name':'Title','type':'String','multilingual':true},{'name':'Size','type':'Int32'},{'name':'Color','type':'String','datasource':true}],"
                + "'relations':[{'name':'ProductToAsset','cardinality':'OneToMany','role':'Parent'},{'name':'CategoryToProduct','cardinality':'OneToOne','role':'Child'}]}");

            var entity = await client.Mappers.EntityMapper.MapEntityAsync(resource, schema);

            Assert.Equal(5, entity.Id);
            Assert.Equal("M.Product", entity.DefinitionName);
            // Sorted before comparing, so the order in which cultures are mapped is not asserted.
            Assert.Equal(new[] { "en-US", "nl-BE" }, entity.Cultures.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal("Rood", entity.GetPropertyValue<string>("Title", Dutch));
            Assert.Equal(3, entity.GetPropertyValue<int?>("Size"));
            // Because Color is marked as a datasource property, its {'identifier':'red'} object is
            // read as the string "red".
            Assert.Equal("red", entity.GetPropertyValue<string>("Color"));
            // Child ids come from the link paths: entities/7 gives 7 and entities/8 gives 8, in
            // the same order.
            Assert.Equal(new long[] { 7, 8 }, entity.GetRelation<IParentToManyChildrenRelation>("ProductToAsset").Children);
            Assert.Equal(2, entity.GetRelation<IChildToOneParentRelation>("CategoryToProduct").Parent);
            // The created_by link entities/1 is expected as CreatedBy 1 through the IResource
            // view.
            Assert.Equal(1, ((IResource)entity).CreatedBy);

            // Changing the Dutch title first shows that the reverse mapping reads the model's
            // current value, not the original resource.
            entity.SetPropertyValue("Title", Dutch, "Donkerrood");
            var back = await client.Mappers.EntityMapper.ToResourceAsync(entity);

            // The definition name M.Product is turned back into a full link under Hub.Base.
            Assert.Equal(Hub.Base + "/api/entitydefinitions/M.Product", back.EntityDefinition.Uri);
            // A multilingual property comes back as an object keyed by culture name.
            Assert.Equal("Donkerrood", back.Properties["Title"]["nl-BE"].Value<string>());
            Assert.Equal(3, back.Properties["Size"].Value<int>());
            // The relations are cast to the Resources.Base RelationResource to reach Children and
            // Parent. Ids 7 and 8 are expected back as full entity URIs, in order.
            var children = ((Dortenex.M.Sdk.Resources.Base.RelationResource)back.Relations["ProductToAsset"]).Children;
            Assert.Equal(new[] { Hub.Base + "/api/entities/7", Hub.Base + "/api/entities/8" }, children.Select(l => l.Uri));
            Assert.Equal(Hub.Base + "/api/entities/2", ((Dortenex.M.Sdk.Resources.Base.RelationResource)back.Relations["CategoryToProduct"]).Parent.Uri);
        }

        [Fact]
        public async Task EntityDefinition_WithMemberGroups_MapsToTheModelAndBack()
        {
            var client = Hub.Client();
            // Color's data source and the relation's associated definition are given only as
            // links; the model side is expected to hold their names.
            var resource = Hub.Read<EntityDefinitionResource>("{'id':9,'name':'M.Product','labels':{'en-US':'Product'},'is_taxonomy_item_definition':true,"
                + "'member_groups':[{'name':'General','labels':{'en-US':'General'},'members':["
                + "{'type':'String','name':'Title','is_multilanguage':true,'is_mandatory':true,'content_type':'SingleLine','labels':{}},"
                + "{'type':'String','name':'Color','datasource':" + Hub.Link("datasources/Colors") + ",'labels':{}},"
                + "{'type':'Relation','name':'ProductToAsset','role':'Parent','cardinality':'OneToMany','associated_entitydefinition':" + Hub.Link("entitydefinitions/M.Asset") + ",'labels':{}}]}]}");

            var definition = await client.Mappers.EntityDefinitionMapper.MapEntityDefinitionAsync(resource);

            Assert.Equal("M.Product", definition.Name);
            Assert.True(definition.IsTaxonomyItemDefinition);
            Assert.Equal("Product", definition.Labels[new CultureInfo("en-US")]);
            var group = Assert.Single(definition.MemberGroups);
            // Member order inside the group is preserved.
            Assert.Equal(new[] { "Title", "Color", "ProductToAsset" }, group.MemberDefinitions.Select(m => m.Name));
            var title = (IPropertyDefinition)group.MemberDefinitions[0];
            Assert.True(title.IsMultiLanguage && title.IsMandatory);
            // The model here is the Models.Base string property definition, whose DataSourceName
            // is read from the link's last segment, "Colors".
            Assert.Equal("Colors", ((Dortenex.M.Sdk.Models.Base.PropertyDefinitions.StringPropertyDefinition)group.MemberDefinitions[1]).DataSourceName);
            var relation = (IRelationDefinition)group.MemberDefinitions[2];
            Assert.Equal("M.Asset", relation.AssociatedEntityDefinitionName);
            Assert.Equal(RelationCardinality.OneToMany, relation.Cardinality);

            // This overload takes the model and maps it back to a resource, keeping Id 9.
            var back = await client.Mappers.EntityDefinitionMapper.MapEntityDefinitionAsync(definition);

            Assert.Equal(9, back.Id);
            var members = Assert.Single(back.MemberGroups).MemberDefinitions;
            // Title comes back as a resource-side StringPropertyDefinition.
            Assert.IsType<StringPropertyDefinition>(members[0]);
            // The names Colors and M.Asset are rebuilt into URIs matching the datasource_by_name
            // and entitydefinition_by_name templates.
            Assert.Equal(Hub.Base + "/api/datasources/Colors", ((StringPropertyDefinition)members[1]).DataSource.Uri);
            Assert.Equal(Hub.Base + "/api/entitydefinitions/M.Asset", ((RelationDefinition)members[2]).AssociatedEntityDefinition.Uri);
        }

        [Fact]
        public async Task HierarchicalDataSource_MapsToTheModelAndBack()
        {
            var client = Hub.Client();
            // Values nest: red holds one child value, darkred, which has only an nl-BE label.
            var resource = Hub.Read<DataSourceResource>("{'name':'Colors','type':'Hierarchical','labels':{'en-US':'Colors'},'created_by':" + Hub.Link("entities/1") + ","
                + "'values':[{'identifier':'red','labels':{'en-US':'Red'},'values':[{'identifier':'darkred','labels':{'nl-BE':'Donkerrood'}}]}]}");

            // The cast works because the resource type is Hierarchical.
            var dataSource = (IHierarchicalDataSource)await client.Mappers.DataSourceMapper.MapDataSourceAsync(resource);

            // Model and resource each have their own DataSourceType enum, so both uses are fully
            // qualified.
            Assert.Equal(Dortenex.M.Sdk.Contracts.Base.DataSourceType.Hierarchical, dataSource.Type);
            Assert.Equal(1, dataSource.CreatedBy);
            Assert.Equal("Donkerrood", Assert.Single(Assert.Single(dataSource.Values).Values).Labels[Dutch]);

            // Map runs synchronously, unlike the async resource-to-model call.
            var back = client.Mappers.DataSourceMapper.Map(dataSource);

            Assert.Equal(Dortenex.M.Sdk.Resources.Base.DataSourceType.Hierarchical, back.Type);
            Assert.Equal("Colors", back.Labels[new CultureInfo("en-US")]);
            Assert.Equal("darkred", Assert.Single(Assert.Single(back.Values).Values).Identifier);
        }
    }
}
