// Keys under the prefix stay on this device: a synced save leaves them out.
public class RuleIgnore : SaveRule {
    public RuleIgnore(string prefix) : base(prefix) {
    }
}
