/*
 * Creates parameters, since the concrete type's constructor is internal.
 */
namespace FenreLix {
    public static class ParameterInitializer {
        public static TalviviaDbParameter Initialize() {
            return new TalviviaWMParameter();
        }
    }
}
