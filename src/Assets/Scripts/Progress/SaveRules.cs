/*
 * Holds save rules by prefix. Adding a rule whose prefix is already present replaces the earlier
 * rule.
 */
using System.Collections.Generic;

public class SaveRules {
    private Dictionary<string, SaveRule> _rules = new Dictionary<string, SaveRule>();

    public void addRule(SaveRule rule) {
        _rules[rule.prefix] = rule;
    }
}
