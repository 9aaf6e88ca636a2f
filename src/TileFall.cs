/*
 * A map tile or wall that falls away once MapGenerator enables it, as SmashingFall describes.
 */
public class TileFall : SmashingFall {
}
