/*
 * NPCCheckpoint subtype that adds no behaviour of its own.
 */
using USS;

public class KnightBeforeBridgeCheckpoint : NPCCheckpoint {

}
