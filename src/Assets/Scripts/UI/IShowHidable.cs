/// <summary>
/// Something that plays a Show animation, as DrawLineAnimated and FadeToggleAnimation do.
/// </summary>
public interface IShowHidable {
    void Show();
}
