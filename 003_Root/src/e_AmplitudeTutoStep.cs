/// <summary>
/// Tutorial step names numbered 1 to 16, so a step counter's value casts directly to its step.
/// </summary>
public enum e_AmplitudeTutoStep {
    P1_introduction = 1,
    P2_first_turn,
    P3_game_phase_council,
    P4_game_phase_village,
    P5_game_phase_draw,
    P6_opponent_turn,
    P7_prestige_points,
    P8_card_effect,
    P9_card_face_down,
    P10_help,
    P11_emotes,
    P12_turn_time,
    P13_last_turn,
    P14_score_table,
    P15_final_ranking,
    P16_final_board
}
