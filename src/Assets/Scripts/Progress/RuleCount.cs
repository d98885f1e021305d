// Keys under the prefix are counters: a synced save keeps the higher count.
public class RuleCount : SaveRule {
    public RuleCount(string prefix) : base(prefix) {
    }
}
