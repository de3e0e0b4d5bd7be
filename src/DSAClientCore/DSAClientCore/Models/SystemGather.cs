using System.Collections.Generic;
using Intel.DSA.CommonCore.Enums;

namespace DSAClientCore.Models;

/// <summary>
/// Root node object, which is a data structure that can be serialized from XML and contains information about what and how to scan
/// </summary>
public class SystemGather
{
    /// <summary>
    /// Gets the root node of the gather tree
    /// </summary>
    public SystemGatherNode RootNode { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    public SystemGather()
    {
        // RootNode is get-only and assigned only here, so it is never null for the lifetime of the
        // instance.
        RootNode = new SystemGatherNode();
    }
}

/// <summary>
/// Describes a node within the gather tree structure. Node is capable of being serialized from XML
/// </summary>
public class SystemGatherNode
{
    /// <summary>
    /// Gets or sets the node category
    /// </summary>
    public SystemReportCategory Category { get; set; } = SystemReportCategory.Unspecified;

    /// <summary>
    /// Gets or sets an enumerated type defining the node type
    /// </summary>
    public SystemGatherNodeType Type = SystemGatherNodeType.None;

    /// <summary>
    /// Gets the name xpath query
    /// </summary>
    public SystemGatherQuery NameQuery { get; }

    /// <summary>
    /// Gets the value xpath query
    /// </summary>
    public SystemGatherQuery ValueQuery { get; }

    /// <summary>
    /// Gets the children of this node
    /// </summary>
    public List<SystemGatherNode> Children { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this node represents a placeholder node (will be replaced with results from a WMI query)
    /// </summary>
    public bool Placeholder { get; set; } = false;

    /// <summary>
    /// Gets or sets a value indicating whether this node will always be shown in the UI tree, regardless of whether its name XPath query returned any results
    /// </summary>
    public bool Virtual = false;

    /// <summary>
    /// Gets or sets a value indicating whether this node is only to populate the name of the next level node in the tree or report.
    /// This node will not display its own value in the tree view control or in the report. Only the name will be shown for that node.
    /// NamesOnly = true means we do not gather a value for this node and choose not to display that value.
    /// Node type = label means that we gathered a value but choose not to display it in the tree or report.
    /// </summary>
    public bool NameOnly = false;
    
    /// <summary>
    /// Gets or sets a value indicating whether this node is expanded in the UI tree control
    /// </summary>
    public bool Expanded { get; set; } = false;

    /// <summary>
    /// Gets or sets a flag indicating whether the value of the node is variable and not suitable for regression validation
    /// </summary>
    public bool VariableValue = false;

    /// <summary>
    /// Gets or sets the property to filter on when searching WMI to generate placeholder nodes
    /// </summary>
    public string FilterProperty = null;

    /// <summary>
    /// Gets or sets the value to filter on when searching WMI to generate placeholder nodes
    /// </summary>
    public string FilterValue = null;

    /// <summary>
    /// Gets or sets the filter match type when searching WMI to generate placeholder nodes
    /// </summary>
    public SystemGatherNodeFilterMatch FilterMatch = SystemGatherNodeFilterMatch.ExactMatch;

    /// <summary>
    /// Gets the WMI namespace for WmiNode type
    /// </summary>
    public string WmiNamespace { get; } = @"root\CIMV2";

    /// <summary>
    /// Gets or sets the WMI class for WmiNode
    /// </summary>
    public string WmiClass = null;

    /// <summary>
    /// Gets or sets the WMI instance name for WmiNode (used to filter out generic nodes specific to an instance)
    /// </summary>
    public string WmiInstance { get; set; }

    /// <summary>
    /// Gets or sets the WMI filter type for WmiNode (used to determine which nodes to put into the report)
    /// </summary>
    public SystemGatherNodeWmiFilterType WmiFilterType = SystemGatherNodeWmiFilterType.None;

    /// <summary>
    /// Gets or sets the Thunderbolt instance information for ThunderboltNode type
    /// </summary>
    public DSAClientCore.Models.Thunderbolt.HostControllerInfo TbtInstance { get; set; }

    /// <summary>
    /// Gets or sets the Thunderboltdevice information for ThunderboltNode type
    /// </summary>
    public DSAClientCore.Models.Thunderbolt.DeviceInfo TbtDevice { get; set; }

    /// <summary>
    /// Gets or sets a flag indicating that this node should be excluded from new WMI discovery nodes.
    /// This flag is needed for an Intel Virtual HUD scenario
    /// </summary>
    public bool ExcludeFromReport = false;

    /// <summary>
    /// Constructor for initializing this node with defaults
    /// </summary>
    public SystemGatherNode()
    {
        // These repeat the field initializers, so a node built here starts as a non-placeholder,
        // non-virtual, collapsed node of type None.
        Type = SystemGatherNodeType.None;
        Virtual = false;
        Placeholder = false;
        Expanded = false;
        NameOnly = false;

        // NameQuery, ValueQuery and Children are get-only and are allocated only in this
        // constructor. Copies must fill these instances rather than replace them.
        NameQuery = new SystemGatherQuery();
        ValueQuery = new SystemGatherQuery();
        Children = new List<SystemGatherNode>();
    }

    /// <summary>
    /// Convenience method for quickly adding a new child node
    /// </summary>
    /// <returns>The node added (as a convenience tool to easily fill out the new child node without creating a temporary object)</returns>
    public SystemGatherNode AddNewChildNode()
    {
        // The child is created with constructor defaults and appended after any existing children,
        // so insertion order is kept.
        SystemGatherNode childNode = new SystemGatherNode();
        Children.Add(childNode);

        return childNode;
    }

    /// <summary>
    /// Returns a copy of this node and its subtree, allocating new memory and copying data fields (cannot use a shallow copy)
    /// </summary>
    public SystemGatherNode DeepCopy()
    {
        // The copy always starts collapsed, whatever this node's Expanded state is. String fields
        // get new instances, and null stays null.
        SystemGatherNode newNode = new SystemGatherNode
        {
            Category = Category,
            Type = this.Type,
            Virtual = this.Virtual,
            Placeholder = this.Placeholder,
            Expanded = false,
            NameOnly = this.NameOnly,
            VariableValue = this.VariableValue,
            FilterProperty = this.FilterProperty != null ? string.Copy(this.FilterProperty) : null,
            FilterValue = this.FilterValue != null ? string.Copy(this.FilterValue) : null,
            WmiClass = this.WmiClass != null ? string.Copy(this.WmiClass) : null,
            WmiInstance = this.WmiInstance != null ? string.Copy(this.WmiInstance) : null,
            WmiFilterType = this.WmiFilterType
        };
        // The target queries are get-only, so their contents are copied into the instances the new
        // node's constructor already created.
        this.NameQuery.CopyTo(newNode.NameQuery);
        this.ValueQuery.CopyTo(newNode.ValueQuery);

        // Recursion goes as deep as the tree. Each child gets its own copy, so a node reachable
        // through two parents appears twice in the result.
        foreach (SystemGatherNode childNode in Children)
        {
            SystemGatherNode newChildNode = childNode.DeepCopy();
            newNode.Children.Add(newChildNode);
        }

        return newNode;
    }
}
