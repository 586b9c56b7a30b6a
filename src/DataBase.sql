-- Схема базы DataBase.sdf (SQLite вместо SQL Server Compact); сборка создает из нее пустую базу

CREATE TABLE dbIns_dev (
  ins_nom INTEGER PRIMARY KEY,
  dev_num int,
  dev_type int
);

CREATE TABLE dbIns_sost (
  ins_nom int,
  date_time datetime,
  type int,
  a1 real,
  a2 real,
  a3 real
);

CREATE TABLE dbIns_yst (
  ins_nom int,
  date_time datetime,
  a1 float,
  a2 float,
  a3 float,
  a4 float,
  a5 float,
  a6 float,
  a7 float,
  a8 float,
  a9 float,
  a10 float
);

CREATE TABLE dbIns_10m (
  ins_nom int,
  date_time datetime,
  f1 real, f2 real, f3 real, f4 real, f5 real, f6 real, f7 real, f8 real, f9 real, f10 real, f11 real, f12 real, f13 real, f14 real, f15 real, f16 real, f17 real, f18 real, f19 real, f20 real, f21 real, f22 real, f23 real, f24 real, f25 real, f26 real, f27 real, f28 real, f29 real, f30 real, f31 real, f32 real, f33 real, f34 real, f35 real, f36 real, f37 real, f38 real, f39 real, f40 real, f41 real, f42 real, f43 real, f44 real, f45 real, f46 real, f47 real, f48 real, f49 real, f50 real, f51 real, f52 real, f53 real, f54 real, f55 real, f56 real, f57 real, f58 real, f59 real, f60 real,
  UmaxA float, UminA float, UupA float, UdownA float, T2upA float, T2downA float, T1upA float, T1downA float, ImaxA float, IminA float, IavgA float, DuA float, DiA float,
  UmaxB float, UminB float, UupB float, UdownB float, T2upB float, T2downB float, T1upB float, T1downB float, ImaxB float, IminB float, IavgB float, DuB float, DiB float,
  UmaxC float, UminC float, UupC float, UdownC float, T2upC float, T2downC float, T1upC float, T1downC float, ImaxC float, IminC float, IavgC float, DuC float, DiC float,
  DuN float, DiN float, Shema float, Unom float, KTT float
);

CREATE TABLE dbIns_fur (
  ins_nom int,
  date_time datetime,
  harm_nom int,
  Ua1 float, Ua2 float, Ub1 float, Ub2 float, Uc1 float, Uc2 float, Un1 float, Un2 float, Ia1 float, Ia2 float, Ib1 float, Ib2 float, Ic1 float, Ic2 float, In1 float, In2 float
);

CREATE TABLE dbIns_min (
  ins_nom int,
  date_time datetime,
  Ua float, Ub float, Uc float, Un float, Ia float, Ib float, Ic float, P float, Q float, INg float
);

CREATE TABLE [dbIns_pp-osc] (
  ins_nom int,
  date_time datetime,
  type int,
  Ua float, Ub float, Uc float, Ia float, Ib float, Ic float,
  nom int
);

CREATE TABLE dbAn_par (
  ins_nom int,
  date_time datetime,
  KuA float, KuB float, KuC float, KiA float, KiB float, KiC float, KuN float, KiN float,
  K2u float, K0u float, K2i float, K0i float, Fi2 float, Fi0 float, D40uA float, D40uB float,
  D40uC float, D40uN float, dDuA float, dDuB float, dDuc float, dDuN float, D40iA float, D40iB float,
  D40iC float, D40iN float, dDiA float, dDiB float, dDic float, dDiN float, PsA float, PsB float,
  PsC float, PsN float, QsA float, QsB float, QsC float, QsN float, SsA float, SsB float,
  SsC float, SsN float, UA float, UB float, UC float, UN float, IA float, IB float,
  IC float, INg float, UAs float, UBs float, UCs float, UNs float, IAs float, IBs float,
  ICs float, INs float, FiAu float, FiBu float, FiCu float, FiNu float, FiAi float, FiBi float,
  FiCi float, FiNi float, cosA float, cosB float, cosC float, cosN float, KnAu float, KnBu float,
  KnCu float, KnNu float, KnAi float, KnBi float, KnCi float, KnNi float, k1u float, k1i float
);

CREATE TABLE dbAn_kn (
  ins_nom int,
  date_time datetime,
  harm_nom int,
  KuA float, KuB float, KuC float, KiA float, KiB float, KiC float, PA float, PB float, PC float, QA float, QB float, QC float, cosA float, cosB float, cosC float, KuN float, Kin float, Pn float, QN float, cosN float
);
