/*
 * Declares the Gatekeeper boss type and adds nothing to BossBase.
 */
using UnityEngine;

public class GatekeeperBoss : BossBase
{
}
