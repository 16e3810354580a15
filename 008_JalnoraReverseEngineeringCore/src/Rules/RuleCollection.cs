/*
 * Wraps CollectionBase so that adding, removing, lookup and indexing all take and return Rule, and
 * every operation goes through its List.
 */
using System;
using System.Collections;

namespace Jalnora.ReverseEngineering.Core.Rules
{
  /// <summary>
  /// Summary description for RuleCollection.
  /// </summary>
  public class RuleCollection : CollectionBase
  {
    public RuleCollection()
    {
    }

    public void Add(Rule rule)
    {
      this.List.Add(rule);
    }

    public void AddRange(RuleCollection rules)
    {
      // Appends the given rules in their enumeration order. Nothing checks for duplicates, so a
      // rule already present is added again.
      foreach (Rule rule in rules)
        this.List.Add(rule);
    }

    public void Remove(Rule rule)
    {
      this.List.Remove(rule);
    }

    public bool Contains(Rule rule)
    {
      return this.List.Contains(rule);
    }

    public Rule this[int index]
    {
      get 
      {
        return (Rule)this.List[index];
      }
      set 
      { 
        this.List[index] = value;
      }
    }
  }
}
