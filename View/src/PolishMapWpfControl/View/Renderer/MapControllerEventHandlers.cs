/*
 * Defines sender-only delegate types for mouse-action and self-draw notifications.
 */
namespace View.Renderer {
    public class MapControllerEventHandlers {
        public delegate void MouseActionHandler(object sender);

        public delegate void SelfDrawHandler(object sender);
    }
}
