/*
 * Steers a zombie's NavMeshAgent toward TmTarget, detours around other zombies, and flees from
 * nearby objects tagged Spell or Bullet. Start caches the components and launches SetNewPath, a
 * coroutine that picks a destination every 0.1 s. Each frame, Update runs Draw, which casts two
 * side lines between TmPoints to spot zombies chasing a different target. Draw writes
 * bTargetInCollision, bTargetDefault and Vec3ActualTargetPosition, and the coroutine reads them.
 * FixedUpdate runs the spell check, which also calls SetDestination. Whichever of these two calls
 * SetDestination last sets the agent's current goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


    public class Enemy_Movement : MonoBehaviour
    {
        #region Variables that didnt need to be handled by ScriptableObject
        [Header("Variables that didnt need to be handled by ScriptableObject")]
        [SerializeField] public Transform TmTarget;                                                                             //Target for agent.

        /// <summary>
        /// Only indices 2, 3, 5 and 6 are read, by Draw's two side linecasts, so these must be
        /// assigned before Draw runs.
        /// </summary>
        [SerializeField] private Transform[] TmPoints = new Transform[7];                                                     //Points for raycast.
        /// <summary>
        /// RayCAB and RayCBA hold the results of Draw's left and right side linecasts.
        /// </summary>
        RaycastHit RayCAB;
        RaycastHit RayCBA;
        RaycastHit RayACBA;
        RaycastHit RayABCA;
        #endregion
        private Zombie_Main main;

        public Transform TmActualTarget;                                                            //Target that raycast is reporting, and this instance will move to him first.

        /// <summary>
        /// Detour point that Draw sets one unit beside a blocking zombie; SetNewPath reads it while
        /// bTargetInCollision is set.
        /// </summary>
        Vector3 Vec3ActualTargetPosition;
        /// <summary>
        /// Point chosen by CheckSpellinRange, about 20 units away from the spell or bullet it
        /// found.
        /// </summary>
        Vector3 Vec3EscapePosition;

        /// <summary>
        /// Set by Draw when a side line hits a zombie chasing another target; SetNewPath then
        /// steers toward the detour point instead.
        /// </summary>
        bool bTargetInCollision;

        NavMeshAgent NavAgent;
        NavMeshPath path;

        /// <summary>
        /// Turns the per-physics-step spell check on; while it is false, bSpellInRange keeps its
        /// last value.
        /// </summary>
        public bool bSpeelEscape;
        public float fSpellFoundRange = 5f;
        public float fStopDistance = 1.7f;                                                          //Stop distance to the target.
        public float fOffSet = 0.2f;                                                                //Offset for raycast.
        /// <summary>
        /// Largest distance to TmTarget that SetNewPath has seen. It starts at 0 and only grows, so
        /// the first tick always sets a destination.
        /// </summary>
        float fLastDistance;                                                                    //temporary var
        float fLastDistanceEscapeSpell;                                                                    //temporary var
        /// <summary>
        /// TimeCounter, TimerOnce and VecLastPos drive Draw's stuck check, which samples the
        /// position every 0.2 s.
        /// </summary>
        float TimeCounter;
        bool TimerOnce;
        Vector3 VecLastPos;
        Color cTargetInRange = Color.white;
        /// <summary>
        /// When true, SetNewPath ignores any detour and chases TmTarget directly.
        /// </summary>
        bool bTargetDefault;
        public bool bSpellInRange;
        #region Unity methods
        void Start()
        {
            main = GetComponent<Zombie_Main>();                                                     //Get the zombie.cs script
            NavAgent = GetComponent<NavMeshAgent>();
            path = NavAgent.path;

            // Started only after main and NavAgent are cached, because the coroutine's first tick
            // uses both.
            StartCoroutine(SetNewPath());

        }

        private void FixedUpdate()
        {
            CheckSpellinRange();
        }


        void Update()
        {
            // Skips frames in which no agent was found.
            if (!NavAgent) return;
            // Draw only runs while the agent has a path object.
            if (NavAgent.path != null)
            {
                path = NavAgent.path;
                Draw();
            }
        }

        #endregion


        #region Scary math methods

        RaycastHit[] raySpellHits = new RaycastHit[99];

        /// <summary>
        /// Each physics step, makes the zombie flee from the first object tagged Spell or Bullet
        /// that lies within fSpellFoundRange.
        /// </summary>
        void CheckSpellinRange() 
        {
            if (!bSpeelEscape) return;

            // Cleared on every enabled step, so it stays true only while something is still in
            // range.
            bSpellInRange = false;
            if (cTargetInRange != Color.white) cTargetInRange = Color.white;

            // The sphere does not move, so it catches what lies within fSpellFoundRange of the
            // zombie.
            raySpellHits = Physics.SphereCastAll(transform.position, fSpellFoundRange, Vector3.up, 0f);
            if (raySpellHits.Length > 0)
            {
                foreach (RaycastHit spellhit in raySpellHits)
                {
                    if (spellhit.transform && spellhit.transform.tag != null)
                    {
                        // Only the first matching hit in the returned array is acted on, because
                        // of the break below.
                        if (spellhit.transform.tag == "Spell" || spellhit.transform.tag == "Bullet")
                        {
                            fLastDistanceEscapeSpell = Vector3.Distance(transform.position, spellhit.transform.position);
                            // Four candidate points around the spell, as (x, z) offsets: a (20,
                            // -5), b (-5, 20), c (-5, -20), d (20, 5). Example: zombie at the
                            // origin, spell at (1, 0, 0). Then a and d are both about 21.6 away,
                            // and b and c about 20.4.
                            float a = Vector3.Distance(transform.position, (spellhit.transform.position + (-Vector3.forward * 5) + Vector3.right * 20));
                            float b = Vector3.Distance(transform.position, (spellhit.transform.position + (Vector3.forward * 20) + -Vector3.right * 5));
                            float c = Vector3.Distance(transform.position, (spellhit.transform.position + (-Vector3.forward * 20) + Vector3.left * 5));
                            float d = Vector3.Distance(transform.position, (spellhit.transform.position + (Vector3.forward * 5) + Vector3.right * 20));
                            // A point is chosen only when it is strictly farther than all the
                            // others and farther than the spell. Any tie falls to d: in the
                            // example above, a equals d, so the zombie flees to d.
                            if (a > fLastDistanceEscapeSpell && a > b && a > c && a > d)
                            {
                                Vec3EscapePosition = spellhit.transform.position + (-Vector3.forward * 5) + Vector3.right * 20;
                            }
                            else if (b > fLastDistanceEscapeSpell && b > a && b > c && b > d)
                            {
                                Vec3EscapePosition = spellhit.transform.position + (Vector3.forward * 20) + -Vector3.right * 5;
                            }
                            else if (c > fLastDistanceEscapeSpell && c > a && c > b && c > d)
                            {
                                Vec3EscapePosition = spellhit.transform.position + (-Vector3.forward * 20) + Vector3.left * 5;
                            }
                            else
                            {
                                Vec3EscapePosition = spellhit.transform.position + (Vector3.forward * 5) + Vector3.right * 20;
                            }
                            bSpellInRange = true;
                            cTargetInRange = Color.red;
                            // This is issued again on every physics step while the object stays in
                            // range, overriding the coroutine's choice between steps.
                            NavAgent.SetDestination(Vec3EscapePosition);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the zombie is boxed in by zombies that chase other targets, and where it
        /// should detour.
        /// </summary>
        void Draw()
        {
            RaycastHit rayMain;
            // A first hit named like the target means a clear line of sight. Returning here leaves
            // the detour flags as the last frame set them.
            if (Physics.Linecast(transform.position, TmTarget.position, out rayMain))
            {
                if (rayMain.transform)
                {
                    if (rayMain.transform.name ==
                        TmTarget.name) //Dirty patch: somtimes the Raycast is hitting collider.activator instead of collider.target 
                    {
                        return;
                    }
                }
            }
            var Counter = 0;
            bTargetInCollision = false;
            // Left-side line: a blocking zombie puts the detour point one unit to this zombie's
            // left of it.
            if (Physics.Linecast(TmPoints[5].position, TmPoints[3].position, out RayCAB))
            {
                if (RayCAB.transform)
                {
                    if (RayCAB.transform.tag != null)
                    {
                        if (RayCAB.transform.tag == "Zombie" &&
                            RayCAB.transform.GetComponent<Enemy_Movement>().TmTarget != TmTarget)
                        {
                            bTargetInCollision = true;
                            Vec3ActualTargetPosition = RayCAB.transform.position + -transform.right;
                            Counter++;
                        }
                    }
                }
            }

            // Right-side line: it detours to the right. If both lines hit, this point overwrites
            // the left one.
            if (Physics.Linecast(TmPoints[6].position, TmPoints[2].position, out RayCBA))
            {
                if (RayCBA.transform)
                {
                    if (RayCBA.transform.tag != null)
                    {
                        if (RayCBA.transform.tag == "Zombie" &&
                            RayCBA.transform.GetComponent<Enemy_Movement>().TmTarget != TmTarget)
                        {
                            bTargetInCollision = true;
                            Vec3ActualTargetPosition = RayCBA.transform.position + transform.right;
                            Counter++;
                        }
                    }
                }
            }

            // Both sides are blocked, so the detour holds unless the stuck check trips.
            if (Counter > 1)
            {
                if (!bTargetDefault)
                {
                    if (TimeCounter < Time.time)
                    {
                        if (TimerOnce)
                        {
                            // Unity's Vector3 == allows a tiny tolerance, so this trips only when
                            // the zombie has effectively not moved over a 0.2 s sample. Then
                            // bTargetDefault sends it straight at TmTarget.
                            if (VecLastPos == transform.position)
                            {
                                TimerOnce = false;
                                TimeCounter = Time.time + 1f;
                                bTargetDefault = true;
                                return;
                            }
                        }
                        TimeCounter = Time.time + 0.2f;
                        VecLastPos = transform.position;
                        TimerOnce = true;
                        bTargetDefault = false;
                    }
                }
                else
                {
                    // With bTargetDefault set, a double block no longer counts as a detour.
                    bTargetInCollision = false;
                }
            }
            else
            {
                // With one or no blocked lines, the detour is dropped.
                bTargetDefault = true;
                bTargetInCollision = false;
            }
        }

        /// <summary>
        /// Endless loop, one tick every 0.1 s. A dead zombie keeps looping but sets no destination.
        /// </summary>
        IEnumerator SetNewPath()
        {
            int Counter = 0;
            while (true)
            {
                if (!main.m_bDie)
                {
                    TmActualTarget = TmTarget;
                    // Direct chase: taken when there is no detour, or when bTargetDefault
                    // overrides it.
                    if (!bTargetInCollision || bTargetDefault)
                    {
                        if (Vector3.Distance(transform.position, TmTarget.position) > fStopDistance)
                        {
                            // The destination is re-sent when the target is farther than ever
                            // before, otherwise on every third tick. Example: distances 8, 6, 6, 6
                            // set the destination on the first tick, then again on the fourth.
                            // Counter is never reset in the first branch.
                            if (Vector3.Distance(transform.position, TmTarget.position) > fLastDistance)
                            {
                                fLastDistance = Vector3.Distance(transform.position, TmTarget.position);
                                NavAgent.SetDestination(TmTarget.position);
                            }
                            else
                            {
                                Counter++;
                                if (Counter == 3)
                                {
                                    Counter = 0;
                                    NavAgent.SetDestination(TmTarget.position);
                                }
                            }

                            RaycastHit rayMain;
                            // TmActualTarget becomes the first collider on the line to the target.
                            // If nothing is hit, it stays TmTarget.
                            if (Physics.Linecast(transform.position, TmTarget.position, out rayMain))
                            {
                                TmActualTarget = rayMain.transform;
                            }

                            if (TmActualTarget)
                            {
                                if (TmActualTarget.tag == "Zombie")
                                {
                                    // The zombie heads for the blocking zombie only when that
                                    // zombie is closer than the target and closer than
                                    // fLastDistance. Otherwise it reverts to TmTarget.
                                    if (Vector3.Distance(transform.position, rayMain.transform.position) <
                                        Vector3.Distance(TmTarget.position, transform.position))
                                    {
                                        if ((fLastDistance - Vector3.Distance(transform.position,
                                                rayMain.transform.position)) > 0)
                                        {
                                            NavAgent.SetDestination(TmActualTarget.position);
                                        }
                                        else
                                        {
                                            NavAgent.SetDestination(TmTarget.position);
                                            TmActualTarget = TmTarget;
                                        }
                                    }
                                    else
                                    {
                                        NavAgent.SetDestination(TmTarget.position);
                                        TmActualTarget = TmTarget;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Inside fStopDistance, the zombie's own position is set as the goal,
                            // which halts it.
                            NavAgent.SetDestination(transform.position);
                        }
                    }
                    else
                    {
                        // Compares flat (x, z) distances. Example: zombie at (0, 0), target at
                        // (10, 0), detour point at (2, 1). Since 10 is more than about 2.24, the
                        // zombie takes the detour.
                        if (Vector2.Distance(Vector3To2(transform.position), Vector3To2(TmTarget.position)) >
                            Vector2.Distance(Vector3To2(transform.position), Vector3To2(Vec3ActualTargetPosition)))
                        {
                            NavAgent.SetDestination(Vec3ActualTargetPosition);
                        }
                        else
                        {
                            NavAgent.SetDestination(TmTarget.position);
                        }
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        /// <summary>
        /// Drops y and maps x and z to a Vector2, so height never affects the comparisons.
        /// </summary>
        Vector2 Vector3To2(Vector3 vec)
        {
            return new Vector2(vec.x, vec.z);
        }
        #endregion
    }
