// Keys under the prefix are flags: true on either side wins when a save is synced.
public class RuleTrueOverFalse : SaveRule {
    public RuleTrueOverFalse(string prefix) : base(prefix) {
    }
}
