/// <summary>
/// Game-wide enumerations. CamState's instatic and stopped values gate StartPoint. Several pool
/// enums pair inpool and inuse, but webs lists them in the opposite order, so its integer values
/// differ from the others.
/// </summary>
public enum CamState{menu,instatic,tutorial,stopped};

public enum PPU_info{none,dual_gun,magnet,multiplier,extreme};

public enum SkinStatus{notbought,unequip,equip};

public enum button_type{pause,resume,menu,retry,upgrade,sm_mitter,sm_button,sm_yes,sm_no,share,rate_yes,rate_no,rate_later,quit_yes,quit_no};

public enum charger_state{rolling,attack,stop};

public enum cloudinfo{inpool,inuse};

public enum menu_sta{recycle,can_esc,incinerate,escape};

public enum panel_info{shield_duration,dual_gun,shield_num,magnet,extreme,multi};

public enum pu_info{dual_gun,magnet,shield,multiplier,extreme,health};

public enum pu_state{inpool,inuse};

public enum toscene{non,menu,upgrade,retry};

public enum webs{inuse,inpool};
