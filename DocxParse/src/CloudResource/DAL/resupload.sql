-- 本地上传库 resupload.db3 的表结构：一次上传一份试卷的资料表、资料从表、资料权限表
create table t_zyzx_zlb (
    id integer primary key autoincrement,
    zymc text,
    zylm text,
    zygs text
);
create table t_zyzx_zl_cb (
    id integer primary key autoincrement,
    zlid integer,
    zyjf text,
    xd text,
    nj text,
    km text,
    jcbbid integer,
    jcid integer,
    jcmlid integer
);
create table t_zyzx_tob_zlb_qx (
    id integer primary key autoincrement,
    zyid integer,
    zysyfwlx text
);
