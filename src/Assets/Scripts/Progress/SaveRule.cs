/// <summary>
/// Base for save rules, each tied to a key prefix fixed at construction.
/// </summary>
public abstract class SaveRule {
    public readonly string prefix;

    protected SaveRule(string prefix) {
        this.prefix = prefix;
    }
}
