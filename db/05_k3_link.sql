-- The link to the K3 system's database (in SQL Server another database on the same server; here the
-- K3 stand-in database NAME_k3 that db/load.sh makes from stubs/K3): its tables read as k3.<table>.
do $$
begin
    execute format('create server k3 foreign data wrapper postgres_fdw options (host %L, dbname %L)',
        'localhost', current_database() || '_k3');
end $$;
create user mapping for current_user server k3 options (user 'dal', password 'dal');
create schema k3;
import foreign schema public from server k3 into k3;
