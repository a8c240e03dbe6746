/*
 * Configuration for named menus: MenusDefinition maps each menu name to a MenuDefinition holding a
 * parent page, a rootlevelsup count, a depth, a query and an include_parent flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class MenusDefinition
  {
    /// <summary>
    /// The dictionary starts empty, so Menus is non-null on a fresh instance.
    /// </summary>
    public MenusDefinition()
    {
      Menus = new Dictionary<string, MenuDefinition>();
    }

    [JsonProperty("menus")]
    public IDictionary<string, MenuDefinition> Menus { get; set; }
  }

  public class MenuDefinition
  {
    [JsonProperty("parent_page")]
    public string ParentPage { get; set; }

    /// <summary>
    /// The int fields default to 0, and include_parent to false, when their keys are absent.
    /// </summary>
    [JsonProperty("rootlevelsup")]
    public int RootLevelsUp { get; set; }
      
    [JsonProperty("depth")]
    public int Depth { get; set; }
      
    [JsonProperty("query")]
    public string Query { get; set; }
      
    [JsonProperty("include_parent")]
    public bool IncludeParent { get; set; }
  }
}
