public static class Scene { public static void Build() { } }
